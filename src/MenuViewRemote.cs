/*
 * Searches for a server. InitView starts the network client and shows the local IP with help text.
 * Update polls until the network manager reports a server address, then shows it and opens Home
 * one second later. Back stops the client and returns to Settings.
 */
using UnityEngine;

public class MenuViewRemote : MenuView {

    public UILabel LblText;

    /// <summary>
    /// Set when a server appears, so Update changes the label and schedules Home only once per
    /// InitView.
    /// </summary>
    private bool connected;
    public override void InitView() {
        base.InitView();

        connected = false;
        NetworkManager.ActiveNetworkManager.StartClient();

        LblText.text = string.Format(Localization.Get("serversearch"),Network.player.ipAddress) + "\n\n" + Localization.Get("networkhelp");
    }

    public void Back() {
        NetworkManager.ActiveNetworkManager.StopClient();
        MenuMaster.instance.LoadView("Settings");
    }

    void Update(){
        if (!string.IsNullOrEmpty(NetworkManager.ActiveNetworkManager.ServerIP) && connected == false) {
            connected = true;

            LblText.text = string.Format(Localization.Get("connectedto"),NetworkManager.ActiveNetworkManager.ServerIP);

            Invoke("Home", 1f);
        }
    }

    public void Home() {
        MenuMaster.instance.LoadView("Home");
    }

}
