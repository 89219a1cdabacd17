/*
 * Emits a half-second smoke puff when a wheel first touches a paved surface after the aircraft
 * enters state 0. Once armed by that state, live play checks the WheelCollider's ground hit
 * against four collider names; replay instead fires when the aircraft state is ATERRA and also
 * disables the collider. Each puff disarms until the state is 0 again.
 */
using UnityEngine;

public class WheelSmoke : MonoBehaviour
{
	private WheelCollider wheelCollider;

	private ParticleEmitter smokeParticleEmitter;

	private float timeLeft;

	private bool armed;

    private void Awake()
    {
        smokeParticleEmitter = base.transform.GetComponentInChildren<ParticleEmitter>();
        wheelCollider = base.transform.GetComponent<WheelCollider>();
    }

    /// <summary>
    /// Starts a half-second emission; Update switches emission off once timeLeft runs out.
    /// </summary>
    public void Emit(Color color)
    {
        timeLeft = 0.5f;
        smokeParticleEmitter.emit = true;
    }

    private void Update()
    {
        // The timer runs before the game-state check so a puff still ends when play stops.
        if (smokeParticleEmitter.emit)
        {
            if (timeLeft <= 0f)
            {
                smokeParticleEmitter.emit = false;
            }
            else
            {
                timeLeft -= Time.deltaTime;
            }
        }
        if (Master.GameState != eGameState.PLAYING && !Master.Replay)
        {
            return;
        }
        if (!armed)
        {
            if ((int)Level.ActiveLevel.ActiveAircraft.Stato == 0)
            {
                armed = true;
            }
        }
        else if (armed)
        {
            if (Master.Replay)
            {
                if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA)
                {
                    timeLeft = 0.5f;
                    smokeParticleEmitter.emit = true;
                    armed = false;
                    wheelCollider.enabled = false;
                }
            }
            else
            {
                WheelHit hit;
                if (wheelCollider.GetGroundHit(out hit))
                {
                    // Only these collider names produce smoke; other ground keeps the wheel armed
                    // until one of them is touched.
                    switch (hit.collider.name)
                    {
                        case "runway":
                        case "stradahangar":
                        case "street":
                        case "stradaext":
                            timeLeft = 0.5f;
                            smokeParticleEmitter.emit = true;
                            armed = false;
                            break;
                    }
                }
            }
        }
    }
}
