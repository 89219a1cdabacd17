/*
 * Flies a scripted aircraft descent, then hands the aircraft to physics so it crashes. Start
 * copies the parent's pose into a new reference point, moves the reference point and this aircraft
 * under the navigator's Airs object, removes the "crashAirplane" level element and makes the body
 * kinematic. Over TimeToLand seconds, FixedUpdate places the aircraft along the Discesa and
 * Posizione curves in the reference point's frame. After that, the body is released with a forward
 * speed of 70. Hard collisions start smoke and sound. Replay frames record the pose and whether
 * smoke is playing.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class AircraftSimulate : ReplayObject {


    private ParticleSystem terrianParticle;
    private bool crashed;
    public AnimationCurve Discesa;
    public AnimationCurve Posizione;
    private Transform parentReference;
    private float StartTime;
    public float targetH = 1000;
    public float targetD = 5000;
    public float portanza = 6;
    public float TimeToLand = 90;

    private void Awake() {
        // Requires a child named "emitter" that has a particle system. It is used for terrain
        // impact puffs.
        terrianParticle = transform.Find("emitter").particleSystem;
    }

    protected override void Start() {
        GameObject ReferencePoint = new GameObject();
        ReferencePoint.transform.position = transform.parent.position;
        ReferencePoint.transform.eulerAngles = transform.parent.eulerAngles;
        ReferencePoint.name = "AircraftSimulateReferencePoint";
        parentReference = ReferencePoint.transform;
        ReferencePoint.transform.parent = RNavigator.ActiveNavigator.Airs.transform;
        transform.parent = RNavigator.ActiveNavigator.Airs.transform;
        // First throws if no element has the id "crashAirplane".
        Level.ActiveLevel.worldLevelElements.Remove(
            Level.ActiveLevel.worldLevelElements.Where(a => a.id == "crashAirplane").First());
        rigidbody.isKinematic = true;
        StartTime = Time.time;
        base.Start();
    }

        private void FixedUpdate() {
            if (!crashed && !Master.Replay) {
                // value is the fraction of the flight completed, from 0 to 1. With TimeToLand at
                // 90, 45 seconds in gives 0.5.
                float value = Mathf.Clamp01((Time.time - StartTime) / TimeToLand);
                float z = Discesa.Evaluate(value);
                float x = Posizione.Evaluate(value);
                // Pitch is -90 when height equals targetH. It moves toward -80 above that height
                // and toward -100 below it, and the offset is clamped to 10 degrees either way.
                float xA = Mathf.Clamp((transform.position.y - targetH) / targetH, -1, 1) * 10 - 90;
                // The roll-like angle stays 0 until value reaches 0.9, then ramps up to 10. For
                // example, a value of 0.95 gives 5.
                float zA = Mathf.Clamp01((value - 0.9f) / 0.1f) * 10;
                // The curves scale into the reference frame: Posizione by targetD along -y and
                // Discesa by targetH along -z. The x offset is -zA*3.
                transform.position = parentReference.TransformPoint(new Vector3(- zA * 3,-x * targetD, -z * targetH));
                transform.localEulerAngles = parentReference.eulerAngles + new Vector3(xA, 0, zA);
                // Clamp01 returns exactly 1 once the elapsed time reaches TimeToLand, so this
                // equality test does fire.
                if (value == 1) {
                    Debug.Log("GO!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    crashed = true;
                    rigidbody.isKinematic = false;
                    rigidbody.velocity = transform.forward * 70;
                }
            }
        }

        public override void InitReplay(ObjectFrame Frame) {
            ObjectFrameAircraftSimulate ob = Frame as ObjectFrameAircraftSimulate;
            rigidbody.isKinematic = true;
            // Smoke is changed only when the recorded state differs from the current one.
            if (ob.fumo != particleSystem.isPlaying) {
                if (!ob.fumo) {
                    particleSystem.Clear();
                    particleSystem.Stop();
                } else {
                    particleSystem.Play();
                }
            }
            audio.Stop();
            base.InitReplay(Frame);
        }

        public override void SetReplayFrame(ObjectFrame Frame) {
            base.SetReplayFrame(Frame);
            ObjectFrameAircraftSimulate ob = Frame as ObjectFrameAircraftSimulate;
            // Unlike InitReplay, this stops the smoke without Clear, so particles already emitted
            // are left in place.
            if (ob.fumo != particleSystem.isPlaying) {
                if (!ob.fumo) {
                    particleSystem.Stop();
                }else {
                    particleSystem.Play();
                }
            }
        }

        public override ObjectFrame RecordReplayFrame() {
            return new ObjectFrameAircraftSimulate {
                Position = transform.position,
                EulerAngles = transform.eulerAngles,
                fumo = particleSystem.isPlaying
            };
        }

        private void OnCollisionStay(Collision collision) {
            // The impact logic runs on every physics step that the contact lasts.
            OnCollisionEnter(collision);
        }

        private void OnCollisionEnter(Collision collision) {
            float power = collision.relativeVelocity.magnitude;
            // Smoke and sound start only on impacts faster than 60, and only if the smoke is not
            // already playing.
            if (power > 60 && particleSystem && !particleSystem.isPlaying) {
                particleSystem.Play();
                audio.Play();
            }
            if (QualitySet.GlobalLevel > 1) {
                foreach (ContactPoint contact in collision.contacts) {
                    terrianParticle.transform.position = contact.point;
                    // The puff size is clamped power times 6. A power of 10 gives 69 live and 15
                    // in replay, and the size never exceeds 120.
                    terrianParticle.startSize = Mathf.Clamp(power * (Master.Replay ? 0.25f : 1.15f), 0, 20) * 6;
                    terrianParticle.Emit(1);
                }
            }
        }

}

/// <summary>
/// A replay frame that adds the smoke-playing flag to the base frame data.
/// </summary>
public class ObjectFrameAircraftSimulate : ObjectFrame {

    public bool fumo;

}
