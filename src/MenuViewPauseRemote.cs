/*
 * Remote-control pause menu that shows the loading texture as its background. Its buttons resume
 * input, calibrate and then resume, end the network client, or reload the current level.
 */
using UnityEngine;

public class MenuViewPauseRemote : MenuView {

    public UIButton GoRestart;
    public UITexture Background;

    public override void InitView() {
        base.InitView();

        Background.mainTexture = Master.LoadingTexture;
    }

    public void Resume() {
        InputManager.ActiveInputManager.SetResumed();
    }

    public void Exit(){
        NetworkManager.ActiveNetworkManager.EndClient();
    }

    public void Restart() {
        // Time.timeScale is global and persists through a level load, so it is set back to 1
        // before the reload.
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Calibrate() {
        InputManager.ActiveInputManager.SetCalibration();
        Resume();
    }
		
}
