/*
 * Holds a target transform together with a velocity vector.
 */
using UnityEngine;

public class ReplayCameraDynamicTarget
{
    public Transform target;
    public Vector3 velocity;
}
