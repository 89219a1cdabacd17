/*
 * Server screen. It starts the network server on entry and shows the local IP with help text.
 * Update rewrites the text every frame, adding the client's address once the game is
 * remote-controlled. Back closes the server and returns to Settings.
 */
using UnityEngine;

public class MenuViewServer : MenuView {

    public UILabel LblText;

    public override void InitView() {
        base.InitView();
        // The start is skipped only when the game is both remote-controlled and already running as
        // server, so re-entering this view keeps an existing connection.
        if (!Master.RemoteControlled || !Network.isServer) {
            NetworkManager.ActiveNetworkManager.StartServer();
        }

        LblText.text = string.Format(Localization.Get("serverhelp"),Network.player.ipAddress) + "\n\n" + Localization.Get("networkhelp");
    }
    public void Back() {
        NetworkManager.ActiveNetworkManager.CloseServer();
        MenuMaster.instance.LoadView("Settings");
    }

    void Update(){
        if (Master.RemoteControlled) {
            // While remote-controlled, the client player's address is read on every frame.
            LblText.text = string.Format(Localization.Get("serverhelp"),Network.player.ipAddress) + "\n\n" + string.Format(Localization.Get("networkhelp2"),NetworkManager.ActiveNetworkManager.clientPlayer.ipAddress);
        }
        else {
            LblText.text = string.Format(Localization.Get("serverhelp"),Network.player.ipAddress) + "\n\n" + Localization.Get("networkhelp");
        }
    }
}
