/*
 * Developer utilities: TestVelocity gives a rigidbody and its child rigidbodies one start
 * velocity, and WaypointExtract reads the waypoint table from Resources/data/waypoints, a
 * semicolon-separated text with a header row, and turns each row into an MngWaypoint. Each
 * coroutine parses the table on its own and keeps the first waypoint seen for each uid. It then
 * either counts those waypoints or passes groups of them to
 * WaypointMeshGeneratorWaypointScript.generateWaypoint, which returns one TextAsset per group.
 * Start launches only countDistinct.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class TestVelocity : MonoBehaviour
{
	/// <summary>
	/// Set in the inspector and applied once in Start, to this body and to every rigidbody found
	/// among the children.
	/// </summary>
	public Vector3 velocity = new Vector3();

	// Use this for initialization
	private void Start ()
	{
		rigidbody.Sleep ();
		rigidbody.velocity = velocity;
		// GetComponentsInChildren also returns this object's own rigidbody, so that body is
		// assigned the velocity a second time.
		foreach (Rigidbody r in transform.GetComponentsInChildren<Rigidbody> ()) {
			r.Sleep ();

			r.velocity = velocity;
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}


}




/// <summary>
/// 
/// Code for extract waypoint:
/// 
/// Get all waypoint
/// 
/// Split to multiple waypoint by distance: count where(mp => mp.uid.Equals(waypoint.uid))
/// 
/// Generate multiple mesh
/// 
/// </summary>
public class WaypointExtract : MonoBehaviour
{
	private const string path = "Assets/Terrain/Resources/world/waypoints/";
	private const string pathMesh = path + "meshes";
	private const string pathData = "Assets/Resources/Data/";

	// Use this for initialization
	private void Start ()
	{
		// Logs the number of distinct uids once.
		StartCoroutine (countDistinct ());
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}

	private IEnumerator countDistinct ()
	{
		TextAsset dataFile = Resources.Load ("data/waypoints") as TextAsset;
		// The header is the first line, but rows still contains it, so the loops below skip it by
		// comparing each row's text with it.
		string[] header = dataFile.text.Split ('\n') [0].Split (';');
        
		string[] rows = dataFile.text.Split ('\n');

		int IconTypeIndex = System.Array.IndexOf (header, "IconTypeID");
		int UIDIndex = System.Array.IndexOf (header, "UID");
		int iconIndex = System.Array.IndexOf (header, "IconID");

		int count = 0;

		List<MngWaypoint> distinctWaypoint = new List<MngWaypoint> ();
		// Parsing stops at the first empty line, so a blank line in the middle drops every row
		// after it. Because the header is skipped by value, a later row with the same text is
		// skipped as well.
		foreach (string row in rows) {
			if (row == rows [0])
				continue;
			else if (row == "")
				break;

			MngWaypoint single = MngWaypoint.getWaypointFromCSVRow (row);
			// The linear search over the kept list makes this check quadratic in the number of
			// distinct uids. The first row for a uid wins.
			if (distinctWaypoint.Where (mp => mp.uid.Equals (single.uid)).Count () == 0) {
				count++;
				distinctWaypoint.Add (single);
			}

		}

		Debug.Log ("distinctWaypoint:" + count);
		yield return null;
	}

	/// <summary>
	/// Builds meshes per uid. A uid with more than 40 waypoints is cut into 80 by 80 squares in
	/// latitude and longitude around a growing list of pivot waypoints.
	/// </summary>
	private IEnumerator splitter ()
	{
	
		TextAsset dataFile = Resources.Load ("data/waypoints") as TextAsset;
		string[] header = dataFile.text.Split ('\n') [0].Split (';');
        
		string[] rows = dataFile.text.Split ('\n');

		int IconTypeIndex = System.Array.IndexOf (header, "IconTypeID");
		int UIDIndex = System.Array.IndexOf (header, "UID");
		int iconIndex = System.Array.IndexOf (header, "IconID");
        
		List<MngWaypoint> waypointlist = new List<MngWaypoint> ();
		List<MngWaypoint> distinctWaypoint = new List<MngWaypoint> ();
        
		foreach (string row in rows) {
			if (row == rows [0])
				continue;
			else if (row == "")
				break;
			MngWaypoint single = MngWaypoint.getWaypointFromCSVRow (row);
			// Rows with IconId 999 are left out of every group and out of the distinct list.
			if (single.IconId == 999)
				continue;
			waypointlist.Add (single);
			if (distinctWaypoint.Where (mp => mp.uid.Equals (single.uid)).Count () == 0) {
				distinctWaypoint.Add (single);
	
			}
		}

		string fileListContent = "distinct:" + distinctWaypoint.Count;

		int index = 0;
		foreach (MngWaypoint waypoint in distinctWaypoint) {
			UnityEngine.Debug.Log (waypoint);
			// This query is deferred, so every Count() or ToList() below scans waypointlist again.
			IEnumerable<MngWaypoint> all = waypointlist.Where (mp => mp.uid.Equals (waypoint.uid));
		
		
			if (all.Count () > 40) {
				List<TextAsset> AssetLocations = new List<TextAsset> ();
				List<List<TextAsset>> lightIcons = new List<List<TextAsset>> ();

				StringBuilder stringBuilder = new StringBuilder ();

				List<MngWaypoint> strips = new List<MngWaypoint> ();
				strips.Add (waypoint);
				
				// remain is a chain of deferred Where filters, and each pass appends more filters
				// to it. Count() and FirstOrDefault() therefore re-run the whole chain. Each
				// lambda captures the rect declared inside its own for body, so the filters keep
				// separate squares.
				IEnumerable<MngWaypoint> remain = all;

				while (remain.Count () > 0) {
					for (int i = 0; i < strips.Count; i++) {
						// Example: a pivot at latitude 10 and longitude 20 gives a square spanning
						// -30 to 50 and -20 to 60. rect.Contains tests mp.Coordinate against that
						// square.
						Rect rect = new Rect (strips [i].Latitude - 40.0f, strips [i].Longitude - 40.0f, 80, 80);
						remain = remain.Where (mp => !rect.Contains (mp.Coordinate));

					}
					// The first waypoint outside every existing square becomes the next pivot. If
					// none is left, pivot is null, strips does not grow and the while condition
					// ends the loop.
					MngWaypoint first = remain.FirstOrDefault ();
					MngWaypoint pivot = first != null ? first.Clone () : null;
	
			
					for (int i = 0; i < strips.Count; i++) {
						Rect rect = new Rect (strips [i].Latitude - 40.0f, strips [i].Longitude - 40.0f, 80, 80);
						remain = remain.Where (mp => !rect.Contains (mp.Coordinate));
				
				
					}
	
					List<TextAsset> lightIcon = new List<TextAsset> ();
	
					if (pivot != null) {
		
		
						// Waits two seconds of game time before generating the meshes for each new
						// pivot.
						yield return new WaitForSeconds (2);
			
						for (int i = 0; i < strips.Count; i++) {
							Rect rect = new Rect (strips [i].Latitude - 40.0f, strips [i].Longitude - 40.0f, 80, 80);
							lightIcon.Add (WaypointMeshGeneratorWaypointScript.generateWaypoint (index, all.Where (ap => rect.Contains (ap.Coordinate)).ToList ()));
						}
						strips.Add (pivot);					
					}

					lightIcons.Add (lightIcon);
				}
				// strips holds the original waypoint plus every pivot.
				Debug.Log (strips.Count + " strips and " + remain.Count () + " remains in total " + all.Count () + ".");

				for (int i = 0; i < strips.Count; i++) {
					Rect rect = new Rect (strips [i].Latitude - 40.0f, strips [i].Longitude - 40.0f, 80, 80);
					AssetLocations.Add (WaypointMeshGeneratorWaypointScript.generateWaypoint (index, all.Where (ap => rect.Contains (ap.Coordinate)).ToList ()));
				}



				for (int i = 0; i < AssetLocations.Count; i++) {
					stringBuilder.Append (AssetLocations [i].name);
					stringBuilder.Append (",");
					// Tile i is listed at the uid's latitude shifted by (i - 0.5) * 80: tile 0 at
					// latitude minus 40, tile 1 at plus 40 and tile 2 at plus 120. The longitude
					// is unchanged.
					stringBuilder.Append (waypoint.Latitude + (i - 0.5f) * 80);
					stringBuilder.Append (",");
					stringBuilder.Append (waypoint.Longitude);
					stringBuilder.Append (",");

					for (int j = 0; j < lightIcons[i].Count; j++) {
						TextAsset lightIcon = lightIcons[i][j];
						stringBuilder.Append (lightIcon.name);
						stringBuilder.Append (".");
					}
					stringBuilder.Remove (stringBuilder.Length - 1, 1);


					stringBuilder.Append ("\n");
					fileListContent += "\n" + AssetLocations [i].name;
					fileListContent += "\t" + (waypoint.Latitude + (i - 0.5f) * 80);
					fileListContent += "\t" + waypoint.Longitude;


				}
			} else {
				// A group of 40 or fewer waypoints becomes a single mesh, listed as name, latitude
				// and longitude separated by tabs.
				fileListContent += "\n" + WaypointMeshGeneratorWaypointScript.generateWaypoint (index, all.ToList ()).name;
				fileListContent += "\t" + waypoint.Latitude;
				fileListContent += "\t" + waypoint.Longitude;
			}
			// The same index goes to every generateWaypoint call for one uid, so all tiles of that
			// uid share it.
			index++;
		}



		Debug.Log (index + " waypoint exported.");
		yield break;
	}

	/// <summary>
	/// Works like splitter but groups by position instead of uid. Every waypoint within 40 of a
	/// distinct waypoint's latitude and longitude, bounds included, joins that waypoint's group.
	/// </summary>
	private IEnumerator calculateLimited ()
	{

		
		TextAsset dataFile = Resources.Load ("data/waypoints") as TextAsset;
		string[] header = dataFile.text.Split ('\n') [0].Split (';');
        
		string[] rows = dataFile.text.Split ('\n');

		int IconTypeIndex = System.Array.IndexOf (header, "IconTypeID");
		int UIDIndex = System.Array.IndexOf (header, "UID");
		int iconIndex = System.Array.IndexOf (header, "IconID");

		List<MngWaypoint> waypointlist = new List<MngWaypoint> ();
		List<MngWaypoint> distinctWaypoint = new List<MngWaypoint> ();
        
		foreach (string row in rows) {
			// Yields one frame per row, so parsing is spread over frames instead of stalling a
			// single one.
			yield return null;
			if (row == rows [0])
				continue;
			else if (row == "")
				break;
			MngWaypoint single = MngWaypoint.getWaypointFromCSVRow (row);
			if (single.IconId == 999)
				continue;
			waypointlist.Add (single);
			if (distinctWaypoint.Where (mp => mp.uid.Equals (single.uid)).Count () == 0) {
				distinctWaypoint.Add (single);
	
			}
		}

		string fileListContent = "distinct:" + distinctWaypoint.Count;

		int index = 0;
		foreach (MngWaypoint waypoint in distinctWaypoint) {
			Debug.Log (waypoint);
			IEnumerable<MngWaypoint> all = waypointlist.Where (mp => mp.Latitude >= waypoint.Latitude - 40f && mp.Latitude <= waypoint.Latitude + 40f && mp.Longitude >= waypoint.Longitude - 40f && mp.Longitude <= waypoint.Longitude + 40f);

			List<TextAsset> lightIcon = new List<TextAsset> ();

			StringBuilder stringBuilder = new StringBuilder ();
			if (all.Count () > 40) {
				lightIcon.Add (WaypointMeshGeneratorWaypointScript.generateWaypoint (index, all.Where (mp => mp.Latitude >= waypoint.Latitude - 40f && mp.Latitude <= waypoint.Latitude + 40f && mp.Longitude >= waypoint.Longitude - 40f && mp.Longitude <= waypoint.Longitude + 40f).ToList ()));
				
				while (true) {
					all = all.Where (mp => !(mp.Latitude >= waypoint.Latitude - 40f && mp.Latitude <= waypoint.Latitude + 40f && mp.Longitude >= waypoint.Longitude - 40f && mp.Longitude <= waypoint.Longitude + 40f));
					MngWaypoint newWaypoint = all.FirstOrDefault ();
					if (newWaypoint == null)
						break;
					lightIcon.Add (WaypointMeshGeneratorWaypointScript.generateWaypoint (index, all.Where (mp => mp.Latitude >= newWaypoint.Latitude - 40f && mp.Latitude <= newWaypoint.Latitude + 40f && mp.Longitude >= newWaypoint.Longitude - 40f && mp.Longitude <= newWaypoint.Longitude + 40f).ToList ()));
					all = all.Where (mp => !(mp.Latitude >= newWaypoint.Latitude - 40f && mp.Latitude <= newWaypoint.Latitude + 40f && mp.Longitude >= newWaypoint.Longitude - 40f && mp.Longitude <= newWaypoint.Longitude + 40f));


				}

			} else {
				lightIcon.Add (WaypointMeshGeneratorWaypointScript.generateWaypoint (index, all.Where (mp => mp.Latitude >= waypoint.Latitude - 40f && mp.Latitude <= waypoint.Latitude + 40f && mp.Longitude >= waypoint.Longitude - 40f && mp.Longitude <= waypoint.Longitude + 40f).ToList ()));
			}



			index++;
		}



		Debug.Log (index + " waypoint exported.");
		yield break;
	}

}
