/*
 * Turns a drag on an NGUI widget into rotation steps. On press it fixes a screen-space pivot from
 * the widget's corners, chosen by CenterType, and records the touch point. Each drag then measures
 * the signed angle swept around that pivot since the previous touch point and sends it as an
 * OnRotate message to the same GameObject. Start must have run before a press.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class InputRotor : MonoBehaviour
{
    public enum RotorCenterEnum
    {
        Center,
        Top,
        Left,
        Right,
        Bottom,
    }

    public RotorCenterEnum CenterType;
    private Vector2 center;
    private Vector2 lastPos;
    private Camera nguiCam;
    private UIWidget widget;

    private void Start()
    {
        nguiCam = NGUITools.FindCameraForLayer(base.gameObject.layer);
        widget = base.GetComponent<UIWidget>();
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // worldCorners run bottom-left, top-left, top-right, bottom-right, so each case takes
            // the midpoint of two corners: the middle of an edge, or of the diagonal for Center.
            switch (CenterType)
            {
                case RotorCenterEnum.Top:
                    center = nguiCam.WorldToScreenPoint((widget.worldCorners[1] + widget.worldCorners[2]) / 2f);
                    break;

                case RotorCenterEnum.Center:
                    center = nguiCam.WorldToScreenPoint((widget.worldCorners[0] + widget.worldCorners[2]) / 2f);
                    break;

                case RotorCenterEnum.Bottom:
                    center = nguiCam.WorldToScreenPoint((widget.worldCorners[0] + widget.worldCorners[3]) / 2f);
                    break;

                case RotorCenterEnum.Left:
                    center = nguiCam.WorldToScreenPoint((widget.worldCorners[0] + widget.worldCorners[1]) / 2f);
                    break;

                case RotorCenterEnum.Right:
                    center = nguiCam.WorldToScreenPoint((widget.worldCorners[2] + widget.worldCorners[3]) / 2f);
                    break;
            }
            lastPos = UICamera.lastTouchPosition;
        }
    }

    public void OnDrag(Vector2 delta)
    {
        float f = this.angle(center, lastPos, UICamera.lastTouchPosition);
        // Updated after the measurement so the next drag measures only its own step.
        lastPos = UICamera.lastTouchPosition;
        base.gameObject.SendMessage("OnRotate", f, SendMessageOptions.DontRequireReceiver);
    }

    private float angle(Vector2 Center, Vector2 Prev, Vector2 Current)
    {
        // Vector2.Angle is unsigned (0 to 180), so the 2D cross product picks the sign. Example:
        // pivot (0,0), previous (1,0), current (0,1) gives a cross product of 1, so the result is
        // -90; counterclockwise motion gives negative values.
        return (Vector2.Angle(Prev - center, Current - center) * (((((Prev.x - Center.x) * (Current.y - Center.y)) - ((Prev.y - Center.y) * (Current.x - Center.x))) > 0f) ? -1 : 1));
    }
}
