/*
 * Blurs the active level camera's view and stores the result in Master.blurTexture when finished.
 */
using UnityEngine;

public class ScreenBlur:ScreenBlurBase
{
    protected override void InitCamera()
    {
        sourceCamera = Level.ActiveLevel.getActiveCamera();
    }

    protected override void DoAtEnd()
    {
        Master.blurTexture = GetBlurredTexture();
        base.DoAtEnd();
    }
}
