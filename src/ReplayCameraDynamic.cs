/*
 * Drives a replay camera that circles a randomly chosen point ahead of the active aircraft while
 * aiming at it. Reset picks a new shot (centre, radius, orbit speed, direction and field of view)
 * and reschedules itself through Invoke after a random duration. AnimationStep advances the orbit
 * and moves the holder. FixedUpdate re-aims the holder, applies distance-based zoom and starts a
 * new shot whenever the tracked target changes.
 */
using UnityEngine;

public class ReplayCameraDynamic : ReplayCamera
{
    public Transform CameraHolder;
    public float currentFieldOfView;
    public Transform effectiveTarget;
    public bool Zoom = true;

    private Vector3 initialPosition;
    private float lastUpdateTime;
    private float angle;
    private float angleStart;
    private Transform lastTarget;
    private float speed = 10;
    private float direction = 1;
    private float distance = 250;
    private float view = 15;
    private int layermask = 40960;
    private Vector3 position = Vector3.zero;

    protected override void OnEnable()
    {
        Level.ActiveLevel.MainCamera.camera.fieldOfView = InitialFieldOfView;
        Level.ActiveLevel.MainCamera.transform.parent = CameraHolder;
        Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
        Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;
        currentFieldOfView = InitialFieldOfView;

        MenuViewReplay m = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
        if (m != null)
            m.CameraTitle.text = ReplayCameraName.ToUpper();

        lastUpdateTime = Time.timeSinceLevelLoad;
        CancelInvoke();
        Reset();
    }

    public void Reset()
    {
        if (!enabled)
            return;

        var dynamicTarget = Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget;

        // These use the integer overload, so duration is a whole number from 5 to 14 seconds; the
        // other int ranges below also exclude their maximum.
        float duration = Random.Range(5, 15);
        // Places the centre ahead along the target's forward axis. With duration 10, a factor of
        // 0.8 and speed 150 (speed is capped at 200), the centre lands 1200 units ahead.
        initialPosition = transform.position + dynamicTarget.target.forward * duration * Random.Range(0.7f, 1f) * Mathf.Clamp(dynamicTarget.velocity.magnitude, 0, 200);
        initialPosition = KeepAboveGround(initialPosition);

        currentFieldOfView = Random.Range(30, 60);
        angleStart = Mathf.Deg2Rad * Random.Range(0, 360);
        angle = 0;

        CancelInvoke();
        Invoke("Reset", duration);

        speed = Random.Range(5, 20);
        if (Random.value > 0.5f)
            direction *= -1;
        distance = Random.Range(200, 400);
        view = Random.Range(2, 12);
        lastTarget = dynamicTarget.target;
    }

    private Vector3 KeepAboveGround(Vector3 point)
    {
        Ray ray = new Ray(new Vector3(point.x, 10000, point.z), Vector3.down);
        RaycastHit hit;
        // The ray is cast straight down from height 10000. If the ground lies less than 100 units
        // below the point, or above it, the point is lifted to ground plus 100: y 120 over ground
        // at 80 becomes 180. The result is never below 50.
        if (Physics.Raycast(ray, out hit, 15000, layermask) && hit.point.y + 100 > point.y)
            return new Vector3(point.x, Mathf.Max(50, hit.point.y + 100), point.z);

        return new Vector3(point.x, Mathf.Max(50, point.y), point.z);
    }

    private void FixedUpdate()
    {
        if (Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft != null)
        {
            Transform target = Level.ActiveLevel.ActiveAircraft.replayCameraDynamicTarget.target;

            CameraHolder.position = position;
            CameraHolder.LookAt(target);
            effectiveTarget = target;

            if (Zoom)
            {
                float targetDistance = Mathf.Min(Vector3.Distance(CameraHolder.position, target.position), 1000);
                // The field of view is view plus currentFieldOfView, minus currentFieldOfView
                // times the cubic-eased distance fraction, with distance capped at 1000. The near
                // clip plane stays at 2 until the target is more than 602 units away, then sits
                // 600 units short of it.
                Level.ActiveLevel.MainCamera.camera.fieldOfView = view + currentFieldOfView - currentFieldOfView * Easing.EaseOut(targetDistance / 1000, EasingType.Cubic);
                Level.ActiveLevel.MainCamera.camera.nearClipPlane = Mathf.Max(2, -600 + targetDistance);
            }

            if (lastTarget != null && lastTarget != target)
                Reset();
        }
    }

    public override void AnimationStep()
    {
        float elapsed = Time.timeSinceLevelLoad - lastUpdateTime;
        lastUpdateTime = Time.timeSinceLevelLoad;

        // Orbits at speed degrees per second, so speed 10 over 0.5 s adds 5 degrees. The circle of
        // radius distance lies in the horizontal plane at initialPosition's height.
        angle += Mathf.Deg2Rad * elapsed * speed * direction;
        position = initialPosition + new Vector3(distance * Mathf.Sin(angleStart + angle), 0, distance * Mathf.Cos(angleStart + angle));
        position = KeepAboveGround(position);

        CameraHolder.position = position;
    }

    public override void SetZoom(float Zoom)
    {
        // Applied only while the main camera is active. Zoom 0.5 with an initial field of view of
        // 40 gives 60, and the next Reset replaces the value with a random one.
        if (Level.ActiveLevel.MainCamera.activeSelf)
            currentFieldOfView = InitialFieldOfView + Zoom * InitialFieldOfView;
    }
}
