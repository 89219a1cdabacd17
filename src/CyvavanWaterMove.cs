/*
 * Animates the shared water material from the active aircraft's motion. Two wave layers scroll by
 * a constant drift plus the aircraft's signed ground speed, and the _WaterMap texture is scaled
 * and shifted to follow the aircraft over a map waterMapSize units wide. FixedUpdate does this
 * live, derives velocity from position change and is skipped during replay. ReplayUpdate runs the
 * same steps with a velocity and time step supplied by the caller. Both share offset4, so the
 * waves keep their phase when one path hands over to the other.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CyvavanWaterMove : MonoBehaviour
{
    /// <summary>
    /// Constant per-layer drift, scaled by dt and subtracted from offset4 on every step.
    /// </summary>
    private Vector4 waveSpeed = new Vector4(4, 2, -4, 3);


    private Material mat;
    private Vector3 lastPosition = Vector3.zero;
    private float waveScale;
    private Vector4 offset4;

    /// <summary>
    /// World extent covered by _WaterMap; the texture scale and offset are recomputed from it on
    /// every step.
    /// </summary>
    private float waterMapSize = 27000f;

    private void Start()
    {
        mat = this.renderer.sharedMaterial;
        mat.SetVector("WaveSpeed", waveSpeed);
        waveScale = mat.GetFloat("_WaveScale");
    }

    public void SetWaterMapSize(float newsize)
    {
        mat = this.renderer.sharedMaterial;
        waterMapSize = newsize;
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

            if (testX.y < 0)
                fx = -fx;
            if (testY.y < 0)
                fy = -fy;

            // This rate is ten times the clouds' rate. At a 0.02 s step dt is 0.00004, so an
            // aircraft moving at 250 units/s along Z shifts the y and w offsets by 0.01 per step,
            // on top of the drift.
            float dt = Time.deltaTime / 500;

            offset4 -= waveSpeed * dt;
            offset4 -= new Vector4(fy, fx, fy, fx) * dt;

            Vector4 offset = new Vector4(Mathf.Repeat(offset4.x, 1), Mathf.Repeat(offset4.y, 1), Mathf.Repeat(offset4.z, 1), Mathf.Repeat(offset4.w, 1));
            mat.SetVector("_WaveOffset", offset);


            // Keeps UV 0.5 fixed under scale s, because (1 - s)/2 cancels 0.5s, and then shifts
            // the map by the aircraft's position as a fraction of the map size. With the default
            // size of 27000, s is about 2.22, and an aircraft at x = 2700 adds 0.1.
            float TScale = 60000f / waterMapSize;
            mat.SetTextureScale("_WaterMap", new Vector2(TScale, TScale));
            mat.SetTextureOffset("_WaterMap", new Vector2((1 - TScale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.x / waterMapSize, (1 - TScale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.z / waterMapSize));

            Vector3 scale = new Vector3(1f / waveScale, 1f / waveScale, 1);
            Matrix4x4 waveMatrix = Matrix4x4.TRS(new Vector3(offset.x, offset.y, 0), Quaternion.identity, scale);
            mat.SetMatrix("_WaveMatrix", waveMatrix);
            // The second layer uses offset pair (z, w) and 0.45 of the first layer's scale.
            waveMatrix = Matrix4x4.TRS(new Vector3(offset.z, offset.w, 0), Quaternion.identity, scale * 0.45f);
            mat.SetMatrix("_WaveMatrix2", waveMatrix);
        }
    }
    /// <summary>
    /// Replay counterpart of FixedUpdate. It takes the velocity as given instead of differencing
    /// positions, leaves lastPosition untouched and re-fetches the material on every call.
    /// </summary>
    public void ReplayUpdate(Vector3 velocita, float localDeltaTime)
    {
        {
            Vector3 relativeVelocity = velocita;
            mat = this.renderer.sharedMaterial;

            float fx = 100;
            fx = Vector3.Project(relativeVelocity, Vector3.back).magnitude;
            float fy = 0;
            fy = Vector3.Project(relativeVelocity, Vector3.right).magnitude;

            Vector3 testY = Vector3.Cross(relativeVelocity, Vector3.back);
            Vector3 testX = Vector3.Cross(relativeVelocity, Vector3.right);

            if (testX.y < 0)
                fx = -fx;
            if (testY.y < 0)
                fy = -fy;

            float dt = localDeltaTime / 500;

            offset4 -= waveSpeed * dt;
            offset4 -= new Vector4(fy, fx, fy, fx) * dt;

            Vector4 offset = new Vector4(Mathf.Repeat(offset4.x, 1), Mathf.Repeat(offset4.y, 1), Mathf.Repeat(offset4.z, 1), Mathf.Repeat(offset4.w, 1));
            mat.SetVector("_WaveOffset", offset);


            float TScale = 60000f / waterMapSize;
            mat.SetTextureScale("_WaterMap", new Vector2(TScale, TScale));
            mat.SetTextureOffset("_WaterMap", new Vector2((1 - TScale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.x / waterMapSize, (1 - TScale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.z / waterMapSize));

            Vector3 scale = new Vector3(1f / waveScale, 1f / waveScale, 1);
            Matrix4x4 waveMatrix = Matrix4x4.TRS(new Vector3(offset.x, offset.y, 0), Quaternion.identity, scale);
            mat.SetMatrix("_WaveMatrix", waveMatrix);
            waveMatrix = Matrix4x4.TRS(new Vector3(offset.z, offset.w, 0), Quaternion.identity, scale * 0.45f);
            mat.SetMatrix("_WaveMatrix2", waveMatrix);

        }
    }
}
