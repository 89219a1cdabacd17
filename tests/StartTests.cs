/*
 * Tests of startup and of saved game data. Prefs written before Program.Main end up in Master, and
 * Main asks for the menu level. A fly plan is saved and read back in order. Airport lookups work
 * by ident and by nearness. The tests that touch prefs or plans start from Support.Fresh, so they
 * begin with empty PlayerPrefs and the pilot at LICJ.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroLoadsMasterFromPrefsAndAsksForTheMainMenu()
	{
		Support.Fresh();
		PlayerPrefs.SetString("Username", "Rossi");
		PlayerPrefs.SetString("weatherengine", "real");
		PlayerPrefs.SetInt("FlightSimulatorFailureProbability", 2);
		// The prefs are saved before Main runs, so startup can read them back.
		PlayerPrefs.Save();
		Assert.Equal(0, Program.Main());
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal("Rossi", Master.Username);
		Assert.Equal("real", Master.WeatherEngine);
		Assert.Equal(2, Master.FlightSimulatorFailureProbability);
		// Fresh empties PlayerPrefs and nothing here buys anything, so no purchase is loaded.
		Assert.Empty(Master.PurchasedItems);
	}

	[Fact]
	public void SavedFlyPlanIsLoadedBack()
	{
		Support.Fresh();
		FlyPlan plan = new FlyPlan();
		plan.LoadData();
		// With nothing saved, LoadData seeds the plan with the current airport alone.
		Assert.Equal(new[] { Master.CurrentAirport }, plan.Targets.ConvertAll(a => a.Ident));
		plan.AddTarget(MngMain.getAirport("TNCM"));
		plan.AddTarget(MngMain.getAirport("KLAS"));
		// Removing the seeded airport leaves TNCM then KLAS, and this order must survive the save
		// and load.
		Assert.True(plan.RemoveAirport(Master.CurrentAirport));
		plan.SaveData();
		FlyPlan loaded = new FlyPlan();
		loaded.LoadData();
		Assert.Equal(new[] { "TNCM", "KLAS" }, loaded.Points.ConvertAll(p => p.Ident));
		Assert.True(loaded.Points.TrueForAll(p => p.isAirport));
	}

	[Fact]
	public void AirportsDataGivesTheAirportAndTheNearest()
	{
		MngAirport klas = MngMain.getAirport("KLAS");
		Assert.Equal("KLAS", klas.Ident);
		Assert.InRange(klas.Latitude, 36f, 36.2f);
		Assert.InRange(klas.Longitude, -115.3f, -115f);
		Assert.Equal("TNCM", MngMain.GetNearestAirport(18.0f, -63.0f).Ident);
		// Nearest to an airport gives another airport, EPMO here, not EPWA itself.
		Assert.Equal("EPMO", MngMain.GetNearestAirport(MngMain.getAirport("EPWA")).Ident);
		// An unknown ident gives null rather than throwing.
		Assert.Null(MngMain.getAirport("ZZZZ"));
	}
}
