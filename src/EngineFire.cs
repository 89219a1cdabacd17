/*
 * Raises a playing fire effect's particle start speed linearly with the aircraft's current speed.
 */
using UnityEngine;

public class EngineFire : MonoBehaviour {

    public float speedInitial;
    public float speedVar = 10;
    


    void Start()
    {
    }

    void Update()
    {
        if (!particleSystem.isPlaying)
            return;
        float speed = StateManager.ActiveStateManager.Speed / 0.514444f;        
        particleSystem.startSpeed = speedInitial + speed / speedVar;
    }
}
