/*
 * Replays a recorded camera rig. RecordReplayFrame stores the rig's pose and a rotation center
 * placed one frame ahead of the active aircraft. InitReplay places the rig and switches off its
 * live-control components. Each SetReplayFrame then restores the pose and calls FixedUpdate1 with
 * the real time since the previous call. FixedUpdate1 orbits the child camera around that center
 * using the pan angles from SetPanAngle, eases it home once panning stops, and lifts it above
 * ground found on layers 13 and 15.
 */
using UnityEngine;

public class CameraGroupReplayController : ReplayObject
{
    [HideInInspector]
    public float AngleX;
    [HideInInspector]
    public float AngleY;
    private float currentX = 0;
    private float currentY = 0;
    public float TimeBack = 3;
    /// <summary>
    /// Starts negative so the first idle call snaps the camera home. After that it holds the
    /// remaining ease-back time, and any non-zero pan resets it to TimeBack.
    /// </summary>
    private float timeBack = -1;
    private float lastUpdateTime;
    private Transform cameraObject;

    public void SetPanAngle(Vector2 PanAngle)
    {
        AngleX = PanAngle.x;
        AngleY = PanAngle.y;
    }

    private Vector3 rotationCenter = Vector3.zero;

    public override void InitReplay(ObjectFrame Frame)
    {
        transform.position = Frame.Position;
        transform.eulerAngles = Frame.EulerAngles;

        GetComponent<RotateAR2>().enabled = false;
        GetComponent<CameraSmooth>().enabled = false;
        cameraObject = Level.ActiveLevel.MainCamera.transform;
        // Setting this here keeps the first SetReplayFrame from passing the whole time since level
        // load as its delta.
        lastUpdateTime = Time.timeSinceLevelLoad;
    }

    public override void SetReplayFrame(ObjectFrame Frame)
    {
        // Expects a frame built by RecordReplayFrame, because only ObjectFrameCameraGroup carries
        // RotationCenter.
        ObjectFrameCameraGroup objectFrame = Frame as ObjectFrameCameraGroup;
        transform.position = objectFrame.Position;
        transform.eulerAngles = objectFrame.EulerAngles;
        rotationCenter = objectFrame.RotationCenter;
        FixedUpdate1(Time.timeSinceLevelLoad - lastUpdateTime);
        lastUpdateTime = Time.timeSinceLevelLoad;
    }

    public override ObjectFrame RecordReplayFrame()
    {
        ObjectFrameCameraGroup frame = new ObjectFrameCameraGroup();
        frame.Position = transform.position;
        frame.EulerAngles = transform.eulerAngles;
        // Adds one frame of the aircraft's velocity to its position, so playback orbits a point
        // slightly ahead of the recorded aircraft.
        frame.RotationCenter = Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.Velocity * Time.deltaTime; ;
        // Moves the accumulated events into this frame and clears them, so each event is stored in
        // one frame only.
        frame.Events = PendingReplayEvents;
        PendingReplayEvents = string.Empty;
        return frame;
    }

    public void FixedUpdate1(float localDeltaTime)
    {

        //Se la mia telecamera è totalmente puntata avanti, disabilito questo comportamento
        if (AngleX == 0 && AngleY == 0)
        {
            // Runs on the first idle call and again once the countdown below has dropped past
            // zero, snapping the camera exactly home.
            if (timeBack < 0)
            {
                timeBack = 0;
                cameraObject.localPosition = Vector3.zero;
                cameraObject.localRotation = Quaternion.identity;
            }

            else if (timeBack > 0)
            {
                timeBack -= Time.deltaTime;
                currentX = 0;
                currentY = 0;
                // Uses a factor of 3 per second. With localDeltaTime 0.02, each call closes 6% of
                // the remaining distance home.
                cameraObject.localPosition = Vector3.Lerp(cameraObject.localPosition, Vector3.zero, localDeltaTime * 3);
                cameraObject.localRotation = Quaternion.Lerp(cameraObject.localRotation, Quaternion.identity, localDeltaTime * 3);
                //resetto i valori
            }
        }

        else
        {
            timeBack = TimeBack;
            // AngleX 1 targets a 180 degree yaw and AngleY 1 a 20 degree pitch. For example,
            // AngleX 0.5 eases currentX toward 90.
            currentX = Mathf.Lerp(currentX, AngleX* 180, localDeltaTime * 3);
            currentY = Mathf.Lerp(currentY, AngleY * 20, localDeltaTime * 3);
            // Resetting first makes both RotateAround calls absolute on every call instead of
            // adding up.
            cameraObject.localPosition = Vector3.zero;
            cameraObject.localRotation = Quaternion.identity;
            cameraObject.RotateAround(rotationCenter, Level.ActiveLevel.ActiveAircraft.transform.right, currentY);
            cameraObject.RotateAround(rotationCenter, transform.up, -currentX);
        }

        // Starts 100 above the camera and casts 200 down, so ground within 100 above or below the
        // camera is found.
        Ray ray = new Ray(new Vector3(cameraObject.position.x, cameraObject.position.y + 100, cameraObject.position.z), Vector3.down);
        RaycastHit hit;

        int rlayerMask = (1 << 13) | (1 << 15);
        if (Physics.Raycast(ray, out hit, 200f, rlayerMask))
        {
            // Only pushes the camera up, to 0.2 above the hit, and only when it has sunk below the
            // ground.
            if (hit.point.y > cameraObject.position.y)
                cameraObject.position = new Vector3(cameraObject.position.x, hit.point.y + 0.2f, cameraObject.position.z);
        }
    }
}
