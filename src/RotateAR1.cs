/*
 * Lets the user orbit and zoom AircraftCamera around this object, or, when AutoRotate is set,
 * spins the object instead. Mouse input (left drag pans, right drag zooms) or touch input (one
 * finger pans, a two-finger pinch zooms) builds committed targets, TargetPan and TargetZoom, plus
 * live deltas for the drag in progress. Each frame currentX, currentY and currentZoom ease toward
 * target plus delta and place the camera. Reset returns to the default view and clears any gesture
 * in progress.
 */
using UnityEngine;

public class RotateAR1 : MonoBehaviour
{
    public bool AutoRotate = true;
    /// <summary>
    /// -1 when no mouse button is held, 0 for a left-button pan, 1 for a right-button zoom.
    /// </summary>
    protected int mousedown = -1;
    protected int fingerId1 = -1;
    protected int fingerId2 = -1;

    float currentX;
    float currentY;
    
    float currentZoom;

    protected Vector2 firstTouchPosition = Vector2.zero;
    protected Vector2 secondTouchPosition = Vector2.zero;
    
    protected Rect rectBoundingBox;
    protected bool dragging;
    protected float initialDistance;

    protected Vector2 TargetPan = Vector2.zero;
    protected Vector2 TargetPanDelta = Vector2.zero;

    protected float TargetZoom;
    protected float TargetZoomDelta;

    public Transform AircraftCamera;

    void Start()
    {
        // Input is accepted only above the bottom tenth of the screen, because screen coordinates
        // start at the bottom-left.
        rectBoundingBox = new Rect(0, 0.1f * Screen.height, Screen.width, 0.9f * Screen.height);
    }

    public void Reset()
    {
        currentX = 0;
        currentY = 0;
        currentZoom = 0;
        TargetZoom = 0;
        TargetZoomDelta = 0;
        // The default pan of x -0.4 and y 0.3 eases toward -72 degrees of yaw and 12 degrees of
        // pitch.
        TargetPan = new Vector2(-0.4f, 0.3f);
        TargetPanDelta = Vector2.zero;

        dragging = false;
        mousedown = -1;
        initialDistance = 0;
        fingerId1 = -1;
        fingerId2 = -1;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (AutoRotate)
        {
            try
            {
                transform.Rotate(0, 15 * Time.deltaTime, 0, Space.World);
            }
            catch
            {
            }
        }
        else
        {
            if (Master.InputKeyboard)
            {
                if (mousedown == -1)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (!rectBoundingBox.Contains(Input.mousePosition))
                            return;

                        mousedown = 0;

                        // Positions are normalised by screen size, so on-screen values lie between
                        // 0 and 1.
                        firstTouchPosition = new Vector2(Mathf.Clamp(Input.mousePosition.x / Screen.width, -1, 1), Mathf.Clamp(Input.mousePosition.y / Screen.height, -1, 1));
                    }
                    // Checked after the left button, so pressing both buttons in the same frame
                    // starts a zoom.
                    if (Input.GetMouseButtonDown(1))
                    {
                        if (!rectBoundingBox.Contains(Input.mousePosition))
                            return;

                        mousedown = 1;

                        firstTouchPosition = new Vector2(Mathf.Clamp(Input.mousePosition.x / Screen.width, -1, 1), Mathf.Clamp(Input.mousePosition.y / Screen.height, -1, 1));
                    }
                }
                else
                {
                    if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
                    {
                        // Releasing without a drag counts as a click and resets pan and zoom to
                        // centre. A drag commits its delta into the targets, clamped to ±1.
                        if (!dragging)
                        {
                            TargetPan = Vector2.zero;
                            TargetZoom = 0;
                        }
                        else
                        {
                            TargetPan = new Vector2(Mathf.Clamp(TargetPan.x + TargetPanDelta.x, -1, 1), Mathf.Clamp(TargetPan.y + TargetPanDelta.y, -1, 1));
                            TargetZoom = Mathf.Clamp(TargetZoom + TargetZoomDelta, -1, 1);
                        }

                        TargetPanDelta = Vector2.zero;
                        TargetZoomDelta = 0;

                        mousedown = -1;
                        dragging = false;
                        return;
                    }

                    Vector2 DeltaMovement = firstTouchPosition - new Vector2(Mathf.Clamp(Input.mousePosition.x / Screen.width, -1, 1), Mathf.Clamp(Input.mousePosition.y / Screen.height, -1, 1));

                    // A drag starts once the pointer has moved more than 5% of the screen. The
                    // factor 5 makes a move of a fifth of the screen equal to one full unit of pan
                    // or zoom.
                    if (!dragging && DeltaMovement.magnitude > 0.05f)
                        dragging = true;
                    if (dragging)
                    {
                        if (mousedown == 0)
                            TargetPanDelta = DeltaMovement * 5;
                        if (mousedown == 1)
                            TargetZoomDelta = DeltaMovement.x * 5;
                    }
                }
            }
            else
            {
                // Each touch is handled by phase, and finger ids tie the pan and zoom slots to
                // particular fingers across frames.
                foreach (Touch touch in Input.touches)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            // The first touch inside the area takes the pan slot; any later touch
                            // takes the zoom slot and replaces a previous second finger.
                            if (rectBoundingBox.Contains(touch.position))
                            {
                                if (fingerId1 == -1)
                                {
                                    firstTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                    fingerId1 = touch.fingerId;
                                }
                                else
                                {
                                    secondTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                    fingerId2 = touch.fingerId;
                                }
                            }
                            break;
                        case TouchPhase.Moved:
                            if (fingerId2 == -1)
                            {
                                if (touch.fingerId == fingerId1)
                                {
                                    Vector2 DeltaMovement = firstTouchPosition - new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));

                                    if (!dragging && DeltaMovement.magnitude > 0.05f)
                                        dragging = true;
                                    if (dragging)
                                        TargetPanDelta = DeltaMovement * 5;
                                }
                            }
                            else
                            {
                                // With two fingers down, moves only refresh both positions. The
                                // pan delta stays as it was, and the pinch distance computed below
                                // becomes zoom.
                                dragging = true;
                                if (touch.fingerId == fingerId1)
                                {
                                    firstTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                }
                                else if (touch.fingerId == fingerId2)
                                {
                                    secondTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                }
                            }

                            break;
                        case TouchPhase.Canceled:
                        case TouchPhase.Ended:
                            // Lifting the pan finger commits the pan delta, or after a tap resets
                            // pan and zoom. Lifting the second finger commits zoom and clears the
                            // pinch baseline.
                            if (touch.fingerId == fingerId1)
                            {
                                if (!dragging)
                                {
                                    TargetPan = Vector2.zero;
                                    TargetZoom = 0;
                                }
                                else
                                {
                                    TargetPan = new Vector2(Mathf.Clamp(TargetPan.x + TargetPanDelta.x, -1, 1), Mathf.Clamp(TargetPan.y + TargetPanDelta.y, -1, 1));
                                }

                                TargetPanDelta = Vector2.zero;
                                dragging = false;
                                fingerId1 = -1;
                            }
                            if (touch.fingerId == fingerId2)
                            {
                                TargetZoom = Mathf.Clamp(TargetZoom + TargetZoomDelta, -1, 1);

                                initialDistance = 0;
                                TargetZoomDelta = 0;
                                secondTouchPosition = Vector2.zero;
                                fingerId2 = -1;
                            }
                            break;
                    }
                }
                if (fingerId2 > -1)
                {
                    // The baseline distance is taken on the first frame with two fingers. Pinching
                    // in makes the delta positive and widens the field of view: a baseline of 0.4
                    // and a current distance of 0.3 give 0.5.
                    if (initialDistance == 0)
                        initialDistance = Vector2.Distance(firstTouchPosition, secondTouchPosition);

                    TargetZoomDelta = (initialDistance - Vector2.Distance(firstTouchPosition, secondTouchPosition)) * 5;
                }
            }

            // Eases exponentially toward the targets. Pan maps ±1 to ±180 degrees of yaw and ±40
            // degrees of pitch, and zoom eases faster than pan.
            currentX = Mathf.Lerp(currentX, Mathf.Clamp(TargetPan.x + TargetPanDelta.x, -1, 1) * 180, Time.deltaTime * 3);
            currentY = Mathf.Lerp(currentY, Mathf.Clamp(TargetPan.y + TargetPanDelta.y, -1, 1) * 40, Time.deltaTime * 3);

            currentZoom = Mathf.Lerp(currentZoom, Mathf.Clamp(TargetZoom + TargetZoomDelta, -1, 1), Time.deltaTime * 5);
            // The camera is rebuilt every frame from a point at z = -20, level with this object,
            // then pitched and yawed about the object.
            AircraftCamera.position = new Vector3(transform.position.x, transform.position.y, -20);
            AircraftCamera.rotation = Quaternion.identity;

            AircraftCamera.RotateAround(transform.position, Vector3.right, currentY);
            AircraftCamera.RotateAround(transform.position, Vector3.up, -currentX);
            // Zoom from -1 to 1 gives a field of view from 30 to 90 degrees.
            AircraftCamera.camera.fieldOfView = 60 + 30 * currentZoom;
        }
    }
}
