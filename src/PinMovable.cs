/*
 * Selectable pin with overridable hooks for position changes; by default every position is valid.
 */
using UnityEngine;

public class PinMovable : PinSelectable {
	
	public virtual void PositionChanged()
	{
	}
	
	public virtual bool IsPositionValid()
	{
		return true;
	}
	
	public float ValidArea = 1f;
}
