// The start: does the engine's part for the game's first scene (the intro) and runs the frame loop
// until the game asks for its main menu level.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		string asked = null;
		Application.LevelLoadRequested = name => asked = name;

		// the intro scene: the menu master, its cross-fade panel and the intro view with its audio and panel
		GameObject master = new GameObject("MenuMaster");
		master.SetActive(false);
		MenuMaster menuMaster = master.AddComponent<MenuMaster>();
		GameObject fade = new GameObject("CrossFade");
		fade.SetActive(false);
		fade.AddComponent<UIPanel>();
		MenuCrossFade crossFade = fade.AddComponent<MenuCrossFade>();
		crossFade.Target = master;
		GameObject intro = new GameObject("Intro");
		intro.SetActive(false);
		intro.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/intro");
		intro.AddComponent<UIPanel>();
		menuMaster.StartView = "Intro";
		menuMaster.Views = new MenuView[] { intro.AddComponent<MenuViewIntro>() };
		menuMaster.CrossFade = crossFade;
		master.SetActive(true);

		for (int frame = 0; frame < 600 && asked == null; frame++)
			EngineLoop.Frame();
		EngineLoop.Frame();

		Console.WriteLine("market: " + Master.Market);
		Console.WriteLine("language: " + Master.CurrentLanguage);
		Console.WriteLine("purchases: " + (Master.PurchasedItems.Count == 0 ? "none" : string.Join(", ", Master.PurchasedItems)));
		Console.WriteLine("level asked: " + (asked ?? "none"));
		return asked == Master.MainMenuLevelName ? 0 : 1;
	}
}
