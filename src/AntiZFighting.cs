/*
 * Lifts each registered surface layer above its base position by an amount that grows with its
 * level and with camera distance, so coplanar airport meshes stay apart in depth; layers register
 * themselves from AntiZFightingLevel.Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class AntiZFighting : UpdateEveryBase
{
	public float distance;
	
	public float startDistance = 5000f;
	public float baseHeightForLevel = 0.01f;
	public float baseFactor = 0.001f;
	public float factorForLevels = 0.0001f;
	public Transform referenceForDistance;
	
	public List<AntiZFightingLevel> levels = new List<AntiZFightingLevel>();
	
	public void RegisterLevel(AntiZFightingLevel newLevel)
	{
		levels.Add(newLevel);
	}
	
	protected override void UpdateEvery ()
	{
		if(Level.ActiveLevel != null && referenceForDistance != null)
		{
			distance = Mathf.Max(Mathf.Clamp(Vector3.Distance(Level.ActiveLevel.getActiveCamera().transform.position, referenceForDistance.position) - startDistance, 0f, 50000f), Mathf.Abs(Level.ActiveLevel.getActiveCamera().transform.position.y - 6 - referenceForDistance.position.y)*0.35f) ;
		
		foreach(AntiZFightingLevel level in levels)
		{
			int finalLevel;
			
			finalLevel = ((int)level.level*2);
			
			
			if(level.isRunwayDisplacements)
			{
				finalLevel = level.runwayDisplacementSequence*2;
				
				
			}
			
			// Example: a RunWay layer (tag index 3, so finalLevel 6) at distance 1000 rises 0.06 +
			// 0.0016*1000 = 1.66 units, divided by the parent's x scale to work in local space.
			level.transform.localPosition = level.basePosition + Vector3.up*((baseHeightForLevel*(finalLevel) + (baseFactor + factorForLevels*(finalLevel))*distance)/level.transform.parent.localScale.x);
			
			
			
			
		}
		
	}
	
	}
}
