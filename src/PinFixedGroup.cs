/*
 * Picks a pin near a coordinate from a list. Repeated calls at about the same spot cycle through
 * the pins found close together. The static cicles counter drives that cycling and is reset when
 * the point moves further than groupDistance or groupDistance changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PinFixedGroup {
	
	public List<MapPin>lists = new List<MapPin>();
	/// <summary>
	/// Starts at (-180, -180), so a first lookup elsewhere is likely to reset the cycle.
	/// </summary>
	private World_Coordinate lastPoint = new World_Coordinate(new Vector2(-180f,-180f));
	public static int cicles=0;
	
	private float lastGroupDistance=-1f;
	
	private class MapPinSearch
	{
		public MapPin pin;
		public float distance;
	
		public MapPinSearch(MapPin _pin,float d)
		{
			pin=_pin;
			distance=d;			
		}		
	}
	
	public MapPin nearAt (Vector2 Coordinate, float minDistance)
	{
		// groupDistance is 80% of minDistance, with a floor of 5. For example, 10 gives 8 and 4
		// gives 5.
		float groupDistance = Mathf.Max(minDistance*0.8f,5f);
		World_Coordinate point = new World_Coordinate(Coordinate);
		if((point-lastPoint)>groupDistance || lastGroupDistance!=groupDistance)
		{
			// Set to -1 so the increment below makes it 0, which returns the nearest pin first.
			cicles=-1;
			
		}
		lastPoint=point;
		lastGroupDistance=groupDistance;
		
		float distance = minDistance;
		List<MapPinSearch> founds = new List<MapPinSearch>();
		foreach (MapPin pin in lists)
		{
			float dist = point - (World_Coordinate)pin;

			// The radius shrinks to max(dist, groupDistance); a hit while the radius is still
			// above groupDistance discards earlier hits. For example, with minDistance 20 (group
			// 16), pins at 18, 10 and 14 give [18], then [10], then [10, 14].
			if (dist <= distance)
			{
				Debug.Log(string.Format("Enter: dist:{0} near:{1} id:{2} groupDist:{3}",dist,distance,pin.Id,groupDistance));
				if(distance>groupDistance)
				{
					founds = new List<MapPinSearch>();
				}
				
				founds.Add(new MapPinSearch(pin,dist));
				distance = Mathf.Max(dist,groupDistance);

			}
		}
		cicles++;
		if(founds.Count==0)
		{
			return null;
		}
		
		founds = founds.OrderBy(a=>a.distance).ToList();
		Debug.Log("Founded:" +founds.Count);

		// cicles is static, so every PinFixedGroup shares the same cycling position.
		return founds[ cicles % founds.Count].pin;
	}
}
