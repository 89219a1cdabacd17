/*
 * A reduced start screen that does no background or weather setup. StartLevel runs at most once
 * and sets calibration and resume without starting a mission, while endblur saves the background
 * texture.
 */
using UnityEngine;

public class MenuViewStartRemote : MenuView
{
#pragma warning disable 67, 169, 108, 114, 162 // ignore "not used" and such warnings

    public UITexture Background;

    /// <summary>
    /// Keeps StartLevel from running a second time.
    /// </summary>
    private bool started = false;

    public override void InitView()
    {
        base.InitView();
    }

    private void endblur()
    {
        Master.LoadingTexture = Background.mainTexture;
    }

    public void StartLevel()
    {
        if (!started)
        {
            started = true;
            InputManager.ActiveInputManager.SetCalibration();            
            InputManager.ActiveInputManager.SetResumed();
        }
    }
}
