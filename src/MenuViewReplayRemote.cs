/*
 * Remote replay controls. Each button only calls the network manager's matching Replay…Server
 * method and touches no local level.
 */
using UnityEngine;

public class MenuViewReplayRemote : MenuView {

    public override void InitView() {
        base.InitView();
    }

    public void Back() {
        NetworkManager.ActiveNetworkManager.ReplayBackServer();
    }

    public void Restart() {
        NetworkManager.ActiveNetworkManager.ReplayRestartServer();
    }

    public void PlayPause() {
        NetworkManager.ActiveNetworkManager.ReplayPlayPauseServer();
    }

    public void View() {
        NetworkManager.ActiveNetworkManager.ReplayViewServer();
    }

}
