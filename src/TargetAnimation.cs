/*
 * Animates a target marker: scrolls and pulses the textures on its first child's two materials,
 * and scales the marker with the aircraft's distance.
 */
using UnityEngine;

public class TargetAnimation : MonoBehaviour
{
    public float rotateVelocity = 0.4f;
    public float scaleVelocity = 0.2f;
    public float scaleAmount = 0.1f;

    public Vector3 ScaleBase = new Vector3(3, 0, 3);
    public Vector3 ScaleIncrease = new Vector3(17, 50, 17);

    public float stopZoomDistance = 200;
    public float maxDistance = 6000;

    private Transform drawing;

    private void Awake()
    {
        drawing = transform.GetChild(0);
    }

    private void Update()
    {
        drawing.renderer.material.mainTextureOffset =
            drawing.renderer.material.mainTextureOffset + new Vector2(rotateVelocity * Time.deltaTime, 0);

        drawing.renderer.material.mainTextureScale =
            new Vector2(1, 1 - drawing.renderer.material.mainTextureOffset.y + Mathf.Cos(Time.time * scaleVelocity) * scaleAmount);

        // Subtracting (-v·dt, 5v·dt) moves the second material's offset by +v·dt in x and -5v·dt
        // in y each frame.
        drawing.renderer.materials[1].mainTextureOffset = drawing.renderer.materials[1].mainTextureOffset -
                                                          new Vector2(-rotateVelocity * Time.deltaTime, 5 * rotateVelocity * Time.deltaTime);


        float dist = Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position);

        // Below 206 units the factor clamps at 0.001. At 3200 it is (3200 - 200) / 6000 = 0.5,
        // giving a scale of (11.5, 25, 11.5). From 6200 units it stays at 1, giving (20, 50, 20).
        float toScaleY = Mathf.Clamp((dist - stopZoomDistance) / maxDistance, 0.001f, 1f);

        transform.localScale = ScaleBase + ScaleIncrease * toScaleY;
    }
}
