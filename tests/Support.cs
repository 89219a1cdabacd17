// Test support: the engine and the game keep static state, so tests run one at a time, each on a fresh engine
// and a PlayerPrefs folder of this run.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Support
{
	[ModuleInitializer]
	internal static void Init()
	{
		string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(data);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
	}

	// a fresh engine, empty PlayerPrefs and fresh game caches, the pilot at the default airport
	public static void Fresh()
	{
		EngineLoop.Reset();
		Master.ResetPrefs();
		Master.CurrentAirport = "LICJ";
	}

	// what the billing stand-in has sold, set by the tests alone (nothing in the game can buy); none: unpaid again
	public static void Own(params string[] products)
	{
		typeof(Billing).GetField("owned", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, products.Select(p => StoreManager.StoreIdPrefix + p).ToList());
		Master.Load();
	}
}
