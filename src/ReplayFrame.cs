using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Un fotogramma del replay: quello che ogni oggetto della ReplayObjectList ha registrato.
/// </summary>
public class ReplayFrame
{
	public Dictionary<GameObject, ObjectFrame> ObjectFrames;

	public ReplayFrame()
	{
		ObjectFrames = new Dictionary<GameObject, ObjectFrame>();
	}
}
