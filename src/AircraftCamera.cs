/*
 * Shakes a camera mount whose strength grows with the active aircraft's speed. Init sets the
 * level's main camera to this object's FieldOfView and parents the camera here with no offset.
 * Each Update then pins the mount to its starting position and eases every Euler angle toward its
 * starting angle plus a random offset of up to plus or minus range.
 */
using UnityEngine;

public class AircraftCamera : MonoBehaviour {

    private Vector3 startPosition;
    private Vector3 startAngle;
    private float ax;
    private float ay;
    private float az;
    public float FieldOfView = 60f;
    public float range = 8f;
    public float velocity = 0.2f;
    public float ratio = 300;

    private void Awake() {
        startPosition = transform.localPosition;
        startAngle = transform.localEulerAngles;
        ax = startAngle.x;
        ay = startAngle.y;
        az = startAngle.z;
    }

    public void Init() {
        Level.ActiveLevel.MainCamera.camera.fieldOfView = FieldOfView;
        Level.ActiveLevel.MainCamera.transform.parent = transform;
        Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
        Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;
    }

    private void Update() {
        // The mount has no child until Init parents the camera, so nothing moves before then.
        if (transform.childCount == 0) {
            return;
        }
        transform.localPosition = startPosition;
        // This overwrites velocity on every frame. For example, a speed of 60 divided by a ratio
        // of 300 gives 0.2, and at 60 fps each angle then moves about 0.0033 of the way toward its
        // random target.
        velocity = Level.ActiveLevel.ActiveAircraft.rigidbody.velocity.magnitude / ratio;
        float xA = Mathf.LerpAngle(
            transform.localEulerAngles.x,
            ax + Random.Range(-range, range),
            velocity * Time.deltaTime
        );
        float yA = Mathf.LerpAngle(
            transform.localEulerAngles.y,
            ay + Random.Range(-range, range),
            velocity * Time.deltaTime
        );
        float zA = Mathf.LerpAngle(
            transform.localEulerAngles.z,
            az + Random.Range(-range, range),
            velocity * Time.deltaTime
        );
        transform.localEulerAngles = new Vector3(xA, yA, zA);
    }
}
