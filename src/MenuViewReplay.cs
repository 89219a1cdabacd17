/*
 * Replay screen. InitView keeps the screen awake, sets Master.Replay and starts replay 0 on the
 * active level. The buttons restart, play or pause, switch cameras, or pick replays 0 to 4. Back
 * clears those flags, freezes time and opens Win or End depending on the game state. Update slides
 * a thumb along a progress bar while this device is not a network client.
 */
using UnityEngine;

public class MenuViewReplay : MenuView {

    public UILabel CameraTitle;
    public Transform ThumbReplay;
    public GameObject BtnRecStart;
    public GameObject BtnRecStop;
    bool recording;

    private UIRoot mRoot = null;

    public override void InitView()
    {
        InputManager.ActiveInputManager.ScreenSleepNever();
        base.InitView();
        // Update needs this root's scale to convert the screen width into UI units.
        mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        recording = false;
        BtnRecStart.SetActive(false);
        BtnRecStop.SetActive(false);

        Master.Replay = true;
        Level.ActiveLevel.InitReplay(0);
        Level.ActiveLevel.StartReplay();
        iAD.HideBannerIfNeeded();
    }

    public void Back() {
        InputManager.ActiveInputManager.ScreenSleepSystem();
        Level.ActiveLevel.StopReplay();
        Master.Replay = false;
        // A time scale of zero holds the game still behind the result view.
        Time.timeScale = 0f;
#region Start of Return Logic
        if (Master.GameState == eGameState.WIN) {
                MenuMaster.instance.LoadView("Win");
		}else {
				MenuMaster.instance.LoadView("End");
        }
#endregion
    }

    public void Restart() {
        Level.ActiveLevel.InitReplay(0);
        Level.ActiveLevel.StartReplay();
    }

    public void PlayPause() {
        Level.ActiveLevel.PlayPauseReplay();
    }

    public void View() {
        Level.ActiveLevel.NextReplayCamera();
    }

    public void replay_play1Click() {
        Level.ActiveLevel.InitReplay(0);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play2Click() {
        Level.ActiveLevel.InitReplay(1);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play3Click() {
        Level.ActiveLevel.InitReplay(2);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play4Click() {
        Level.ActiveLevel.InitReplay(3);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play5Click() {
        Level.ActiveLevel.InitReplay(4);
        Level.ActiveLevel.StartReplay();
    }

    void Update(){
        if (!Network.isClient) {
            // Screen width in UI units. For example, with a root scale of 0.002 at 1280x720:
            // 1/0.002 × 2 × 1280/720 ≈ 1777.8.
            float ret = (1.0f / mRoot.transform.localScale.x) * 2.0f * Screen.width / Screen.height;
            // replayIndex is cast to float before dividing, so this is the playback fraction, not
            // an integer quotient. Both casts need the active level to be a Level_Replay.
            float index = (float)((Level_Replay)Level.ActiveLevel).replayIndex / ((Level_Replay)Level.ActiveLevel).ReplayFrameCount;
            // The thumb runs from -ret/2 + 24 at index 0 to ret/2 − 24 at index 1, keeping 24
            // units free at each end. With ret 1777.8 and index 0.5, x is 0.
            ThumbReplay.localPosition =  new Vector3(-ret / 2f + 24f + (ret - 48f) * index,ThumbReplay.localPosition.y,ThumbReplay.localPosition.z);
        }
    }

    public void RecStart() {
    }

    public void RecStop() {
    }
}
