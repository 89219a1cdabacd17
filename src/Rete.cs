/*
 * Builds a chain of physics bodies across the object, links neighbours with spring joints and
 * locks the two ends. Each physics step it moves an RLineRender's vertices to follow the interior
 * bodies. For replay it records the interior bodies' local positions and plays them back into the
 * vertices, removing their physics when a replay starts.
 */
using UnityEngine;

/// <summary>
/// Rete.
/// </summary>
public class Rete : ReplayObject
{
    private RLineRender lineRender;
    private GameObject[] gos;
    /// <summary>
    /// Start adds QualitySet.GlobalLevel to this, and one more body than links is built.
    /// </summary>
    private int segment = 5;
    public float large = 80;

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        segment += QualitySet.GlobalLevel;
        lineRender = GetComponent<RLineRender>();
        gos = new GameObject[segment + 1];

        // Bodies run leftward from x = large/2 in steps of large/segment at z = -6; with large 80
        // and 5 links, x = 40, 24, 8, -8, -24, -40.
        Vector3 start = Vector3.right * large / 2 + Vector3.back * 6;
        GameObject prev = gos[0] = BuildGO(start, null, true);
        for (int i = 1; i <= segment; i++)
        {
            lineRender.AddLine(start, start + Vector3.left * large / segment, 10, false);

            start += Vector3.left * large / segment;
            prev = gos[i] = BuildGO(start, prev, i == segment);
        }

        lineRender.BuildMesh();
    }

    private GameObject BuildGO(Vector3 start, GameObject prev, bool locked)
    {
        GameObject go = new GameObject();
        go.name = "rete";
        go.layer = gameObject.layer;
        go.transform.parent = transform;

        go.transform.localPosition = start;
        go.transform.localEulerAngles = Vector3.zero;

        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = new Vector3(large / segment, 3, 10);

        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.useGravity = false;
        // Bodies may slide in x and z and turn about y; only the first and last are fully frozen.
        rb.constraints = RigidbodyConstraints.FreezePositionY |
                         RigidbodyConstraints.FreezeRotationX |
                         RigidbodyConstraints.FreezeRotationZ;

        if (locked)
            rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;

        rb.mass = 1000;

        if (prev != null)
        {

            SpringJoint joint = go.AddComponent<SpringJoint>();
            // The anchor sits half a link toward +x, the previous body's side; a maximum distance
            // of 0.01 keeps neighbours almost touching.
            joint.anchor = -Vector3.left * large / segment / 2;
            joint.connectedBody = prev.rigidbody;
            joint.spring = 2000;
            joint.damper = 100;
            joint.minDistance = 0;
            joint.maxDistance = 0.01f;
        }
        return go;
    }

    void FixedUpdate()
    {
        if (Master.Replay)
            return;
        if (Master.Paused)
            return;

        for (int i = 1; i < segment; i++)
        {
            // The indexing treats line k as vertices 4k to 4k+3, so the end of line i-1 and the
            // start of line i share body i, 5 units to each side in z. With 5 links, i = 1 writes
            // vertices 2 to 5.
            lineRender.vertices[i * 4 - 2] = lineRender.vertices[i * 4] = gos[i].transform.localPosition + Vector3.back * 5;
            lineRender.vertices[i * 4 + 1 - 2] = lineRender.vertices[i * 4 + 1] = gos[i].transform.localPosition - Vector3.back * 5;
        }

        lineRender.UpdateVertex();

    }

    public override ObjectFrame RecordReplayFrame()
    {
        ObjectFrameRete whr = new ObjectFrameRete();

        // Stores only the segment - 1 interior bodies, with body i at index i - 1.
        whr.pos = new Vector3[segment - 1];
        for (int i = 1; i < segment; i++)
        {
            whr.pos[i - 1] = gos[i].transform.localPosition;
        }
        return whr;
    }

    public override void InitReplay(ObjectFrame Frame)
    {
        ObjectFrameRete whr = Frame as ObjectFrameRete;
        for (int i = 1; i < segment; i++)
        {
            lineRender.vertices[i * 4 - 2] = lineRender.vertices[i * 4] = whr.pos[i - 1] + Vector3.back * 5;
            lineRender.vertices[i * 4 + 1 - 2] = lineRender.vertices[i * 4 + 1] = whr.pos[i - 1] - Vector3.back * 5;

            // Removing the joint, body and collider stops the interior links from simulating
            // during replay; the check means this is done only once.
            if (gos[i].rigidbody)
            {
                Destroy(gos[i].GetComponent<SpringJoint>());
                Destroy(gos[i].rigidbody);
                Destroy(gos[i].collider);
            }
        }
        lineRender.UpdateVertex();

    }

    public override void SetReplayFrame(ObjectFrame Frame)
    {
        ObjectFrameRete whr = Frame as ObjectFrameRete;
        for (int i = 1; i < segment; i++)
        {
            lineRender.vertices[i * 4 - 2] = lineRender.vertices[i * 4] = whr.pos[i - 1] + Vector3.back * 5;
            lineRender.vertices[i * 4 + 1 - 2] = lineRender.vertices[i * 4 + 1] = whr.pos[i - 1] - Vector3.back * 5;
        }
        lineRender.UpdateVertex();
    }
}
