using UnityEngine;

/// <summary>
/// Rete object frame.
/// </summary>
public class ObjectFrameRete : ObjectFrame
{
    /// <summary>
    /// The position anchor rete .
    /// </summary>
    public Vector3[] pos;
}
