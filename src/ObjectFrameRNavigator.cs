/// <summary>
/// Adds a current latitude, a current longitude and two integer pixel start values to ObjectFrame.
/// </summary>
public class ObjectFrameRNavigator 
    : ObjectFrame {
    public float CurrentLatitude;
    public float CurrentLongitude;
    public int pxstartx;
    public int pxstarty;
}
