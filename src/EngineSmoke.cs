/*
 * Sizes a playing smoke effect and its child trail by 1 - efficiency of the engine at engineIndex.
 * With defaults, efficiency 0.5 gives a particle size of 2, a trail start width of 1.25 (it grows
 * with the square) and an end width of 3.5.
 */
using UnityEngine;

public class EngineSmoke : MonoBehaviour {

    public int engineIndex;
    
    public float speedInitial = 5f;
    public float speedVar = 7f;
    public float maxSize = 4f;
    private TrailRenderer trail;
    public float trailStartWith = 5;
    public float trailEndWith = 7;

    void Awake()
    {
        trail = transform.GetChild(0).GetComponent<TrailRenderer>();
    }

    void Update()
    {
        if (!particleSystem.isPlaying)
            return;

        float efficencyFactor = 1f - Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].Efficency;
        float speed = StateManager.ActiveStateManager.Speed / 0.514444f;
        particleSystem.startSpeed = speedInitial + speed / speedVar;
        particleSystem.startSize = maxSize * efficencyFactor;
        trail.startWidth = trailStartWith * efficencyFactor * efficencyFactor;
        trail.endWidth = trailEndWith * efficencyFactor;
    }



}
