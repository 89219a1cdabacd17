/*
 * Defines a replay sample holding a pose and an event string; the subclasses add a second pose or
 * a camera rotation center.
 */
using UnityEngine;

public class ObjectFrame {
    public Vector3 Position;
    public Vector3 EulerAngles;
    public string Events = string.Empty;
}

public class ObjectFrame2 : ObjectFrame
{
    public Vector3 Position2;
    public Vector3 EulerAngles2;
}

public class ObjectFrameCameraGroup : ObjectFrame
{
    public Vector3 RotationCenter;
}
