/*
 * Scrolls the shared cloud material's _WaveOffset each physics step against the active aircraft's
 * horizontal motion, except during replay. Velocity comes from the aircraft's position change
 * since the last step, and its signed X and Z speeds are scaled, accumulated into offset4 and
 * wrapped into [0,1).
 */
using UnityEngine;

[ExecuteInEditMode]
public class CyvavanCloudsMove : MonoBehaviour
{
    private Material mat;
    private Vector3 lastPosition = Vector3.zero;
    private Vector4 offset4;

    private void Start()
    {
        mat = this.renderer.sharedMaterial;

    }

    private void FixedUpdate()
    {
        if (!Master.Replay)
        {

            Vector3 relativeVelocity = (Level.ActiveLevel.ActiveAircraft.transform.position - lastPosition) / Time.deltaTime;

            lastPosition = Level.ActiveLevel.ActiveAircraft.transform.position;

            float fx = 100;
            fx = Vector3.Project(relativeVelocity, Vector3.back).magnitude;
            float fy = 0;
            fy = Vector3.Project(relativeVelocity, Vector3.right).magnitude;

            Vector3 testY = Vector3.Cross(relativeVelocity, Vector3.back);
            Vector3 testX = Vector3.Cross(relativeVelocity, Vector3.right);

            // Cross(v, right).y equals v.z and Cross(v, back).y equals v.x, so fx ends up as the
            // signed Z speed and fy as the signed X speed.
            if (testX.y < 0)
                fx = -fx;
            if (testY.y < 0)
                fy = -fy;

            float dt = Time.deltaTime / 5000;

            offset4 -= new Vector4(fy, fx, fy, fx) * dt;

            Vector4 offset = new Vector4(Mathf.Repeat(offset4.x, 1), Mathf.Repeat(offset4.y, 1), Mathf.Repeat(offset4.z, 1), Mathf.Repeat(offset4.w, 1));
            mat.SetVector("_WaveOffset", offset);

        }
    }
}
