/*
 * Marks a surface as one anti-flicker layer: at Start it records its original local and world
 * positions, then registers with the nearest AntiZFighting among its ancestors.
 */
using UnityEngine;

public class AntiZFightingLevel : MonoBehaviour
{
	public enum LevelTag { MeshTerreno, BaseAeroporto, BaseTaxi, RunWay, RunWaySign, BaseBuilding, Building }
	
	public LevelTag level;
	
	public Vector3 basePosition;
	
	[HideInInspector]
	public Vector3 baseAbsolutePosition;
	
	
	[HideInInspector]
	public bool moved;
	
	public bool isRunwayDisplacements;
	
	[HideInInspector]
	public int runwayDisplacementSequence;
	
	// Use this for initialization
	void Start ()
	{
		basePosition = transform.localPosition;
		baseAbsolutePosition = transform.position;
		
		
		var currentTransform = transform.parent;
		var antiZFighting = currentTransform != null ? currentTransform.GetComponent<AntiZFighting>() : null;
		
		// Walks up one parent at a time, stopping at the first ancestor with AntiZFighting or at
		// the root with null.
		while(antiZFighting == null && currentTransform != null)
		{
			currentTransform = currentTransform.parent;
			antiZFighting = currentTransform != null ? currentTransform.GetComponent<AntiZFighting>() : null;
		}
		
		
		if(antiZFighting != null)
		antiZFighting.RegisterLevel(this);
		else
		Debug.LogError(gameObject.name + " cannot find AnziZFighting " );
		
		moved = true;
	}
	
	/// <summary>
	/// Before Start this is the live world position; afterwards it is the world position captured
	/// before any lift.
	/// </summary>
	public Vector3 absoluteOriginalPosition
	{
		get
		{
			if(moved == false)
			return transform.position;
			else
			return baseAbsolutePosition;
		}
	}
}
