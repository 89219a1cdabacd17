/*
 * Exit confirmation view: Back returns to Home, and Exit quits the application.
 */
using UnityEngine;

public class MenuViewExit : MenuView {

	public new void Back() {
		MenuMaster.instance.LoadView("Home");
	}
	
	public new void Exit() {
		Application.Quit();
	}
}
