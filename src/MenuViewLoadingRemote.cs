/*
 * Remote loading screen that shows Master.LoadingTexture as its background.
 */
using UnityEngine;

public class MenuViewLoadingRemote : MenuView {

	public UITexture Background;
	
	public override void InitView() {
		base.InitView();
		Background.mainTexture = Master.LoadingTexture;  
	} 
}
