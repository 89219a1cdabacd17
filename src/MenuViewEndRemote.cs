/*
 * End screen for remote play: shows the loading texture as background and hands Home and Replay to
 * the network manager, while Restart reloads the current scene locally.
 */
using UnityEngine;

public class MenuViewEndRemote : MenuView {

	public UITexture Background;
	
	public override void InitView() {
		base.InitView();
		Background.mainTexture = Master.LoadingTexture;  
	} 
	
	public void Home() {
		NetworkManager.ActiveNetworkManager.LoadNetworkMenuServer();
		Master.ActiveMenu = string.Empty;
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("menu");
	}
	
	public void Restart() {
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void Replay() {
		NetworkManager.ActiveNetworkManager.LoadReplayServer();
	}
}
