/*
 * Wraps PinFixedGroup in a grid. Every Add and nearAt goes to groups[0,0], and getPart always
 * returns 0.
 */
using UnityEngine;
public class PinFixedGroupManager
{
	public PinFixedGroup [,] groups;
	int part;
	float maxSize;
	float areaSize;
	
	public PinFixedGroupManager(int _part, float _maxSize)
	{
		part=_part;
		maxSize=_maxSize;
		
		areaSize = maxSize / part;
		
		
		groups = new PinFixedGroup[part,part];
		// part is set to 1 here, so the loop creates only groups[0,0] and the other cells stay
		// null.
		part=1;
		for(int r=0; r<part;r++)
			for(int c=0;c<part;c++)
		{
			groups[r,c]=new PinFixedGroup();
		}
	}

	int getPart(float p)
	{
		return 0;
	}
	
	public void Add(MapPin pin)
	{
		groups[0,0].lists.Add(pin);
	}
	
	public MapPin nearAt(Vector3 position, float minDistance)
	{
		return groups[0,0].nearAt((Vector2)position,minDistance);
	}
}
