/*
 * Plays the boom sound, and the particle system if there is one, once each time the active
 * aircraft's speed rises above 330, and re-arms only after speed drops below 320.
 */
using UnityEngine;

public class SonicBoom : MonoBehaviour
{
    private AudioSource sonicBoom;
    /// <summary>
    /// Starts true, so no boom fires until speed has first dropped below 320.
    /// </summary>
    private bool Match1 = true;

    private void Start()
    {
        sonicBoom = transform.GetComponent<AudioSource>();
    }

    private void FixedUpdate()
    {
        if (Level.ActiveLevel.ActiveAircraft.Velocita > 330.0f)
        {
            if (!Match1)
            {
                Match1 = true;
                sonicBoom.Play();
                if (particleSystem != null)
                    particleSystem.Play();
            }
        }
        else if (Level.ActiveLevel.ActiveAircraft.Velocita < 320.0f)
        {
            Match1 = false;
        }
    }
}
