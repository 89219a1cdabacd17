/*
 * Tool of WaypointExtract: writes a group of waypoints as a text file of MngWaypoint lines
 * (lat;lon;type;ident, the format that MngMain.LoadWaypoints reads) under world/waypoints in the
 * data folder, and gives back the asset named after that file. The groups made for one index are
 * numbered, so that each has its own name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class WaypointMeshGeneratorWaypointScript
{
	private static int lastIndex = -1;
	private static int part;

	public static TextAsset generateWaypoint(int index, List<MngWaypoint> waypoints)
	{
		part = index == lastIndex ? part + 1 : 0;
		lastIndex = index;

		TextAsset asset = new TextAsset();
		asset.name = string.Format("waypoint_{0:0000}_{1:00}", index, part);

		string folder = Path.Combine(Application.persistentDataPath, "world", "waypoints");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, asset.name + ".txt"), string.Concat(waypoints.Select(w => w.ToString())));
		return asset;
	}
}
