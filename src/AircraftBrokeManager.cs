/*
 * Saves each child's local position and rotation when the object wakes, and Reset puts them back.
 * Reset also clears and stops the particle system on each child and on the child's "emitter"
 * sub-object, if either has one.
 */
using UnityEngine;

public class AircraftBrokeManager : MonoBehaviour
{
    private Vector3[] positions;
    private Vector3[] rotations;

    private bool awaked;

    private void Awake() {
        awaked = true;
        positions = new Vector3[transform.childCount];
        rotations = new Vector3[transform.childCount];
        for(int i = 0; i < transform.childCount; i ++){
            Transform child = transform.GetChild(i);
            positions[i] = child.localPosition;
            rotations[i] = child.localEulerAngles;
        }
    }

    public void Reset() {
        // Before Awake the arrays are still null, so Reset does nothing.
        if (!awaked) {
            return;
        }
        // Index i is matched to the arrays filled in Awake, so this assumes the same children in
        // the same order.
        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            child.localPosition = positions[i];
            child.localEulerAngles = rotations[i];

            Transform particleEmitter = child.Find("emitter");
            if (particleEmitter != null) {
                particleEmitter.particleSystem.Clear(true);
                particleEmitter.particleSystem.Stop();
            }

            if (child.particleSystem) {
                child.particleSystem.Clear(true);
                child.particleSystem.Stop();
            }
        }
    }
}
