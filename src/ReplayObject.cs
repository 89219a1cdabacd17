/*
 * Base component for objects recorded into and played back from a replay. Each recorded frame
 * stores world position, Euler angles and the events queued since the previous frame, and Start
 * registers the object in the level's replay list.
 */
using UnityEngine;

public class ReplayObject : MonoBehaviour
{
    protected string PendingReplayEvents = string.Empty;

    public void AddPendingReplayEvents(string ReplayEvent)
    {
        if (!Master.Replay)
        {
            // Events are queued only while not replaying and are joined with ';', so adding a then
            // b yields a;b.
            if (!string.IsNullOrEmpty(PendingReplayEvents))
                PendingReplayEvents += ";";
            PendingReplayEvents += ReplayEvent;
        }
    }

    protected virtual void Start()
    {
        Level.ActiveLevel.ReplayObjectList.Add(gameObject);
    }

    public virtual void SetReplayFrame(ObjectFrame Frame)
    {
        transform.position = Frame.Position;
        transform.eulerAngles = Frame.EulerAngles;
    }

    public virtual void InitReplay(ObjectFrame Frame)
    {
        transform.position = Frame.Position;
        transform.eulerAngles = Frame.EulerAngles;
    }

    public virtual ObjectFrame RecordReplayFrame()
    {
        ObjectFrame Frame = new ObjectFrame();
        Frame.Position = transform.position;
        Frame.EulerAngles = transform.eulerAngles;
        Frame.Events = PendingReplayEvents;
        // Cleared so that each event lands in one frame only.
        PendingReplayEvents = string.Empty;

        return Frame;
    }

    public static void CreateInstance(string resourceName)
    {
    }
}
