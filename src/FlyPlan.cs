using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
 * Piano di volo del Flight Simulator: gli aeroporti scelti sulla mappa (Targets) e i punti della
 * rotta che li collegano (Points). Salvato in PlayerPrefs "FlyPlan" come ident separati da ';';
 * senza un piano salvato parte da Master.CurrentAirport.
 */
public class FlyPlan
{
	public List<MngAirport> Targets = new List<MngAirport>();
	public List<RoutePoint> Points = new List<RoutePoint>();

	public void AddTarget(MngAirport airport)
	{
		Targets.Add(airport);
		Points.Add(new RoutePoint(airport));
	}

	public bool RemoveAirport(string ident)
	{
		Points.RemoveAll(p => p.Ident == ident);
		return Targets.RemoveAll(a => a.Ident == ident) > 0;
	}

	public void Reset()
	{
		Targets.Clear();
		Points.Clear();
	}

	public void SaveData()
	{
		PlayerPrefs.SetString("FlyPlan", string.Join(";", Targets.Select(a => a.Ident).ToArray()));
		PlayerPrefs.Save();
	}

	public void LoadData()
	{
		Reset();
		foreach (string ident in PlayerPrefs.GetString("FlyPlan", string.Empty).Split(';'))
		{
			MngAirport airport = ident.Length > 0 ? MngMain.getAirport(ident) : null;
			if (airport != null)
				AddTarget(airport);
		}
		if (Targets.Count == 0)
			AddTarget(MngMain.getAirport(Master.CurrentAirport));
	}
}
