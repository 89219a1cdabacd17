/*
 * Adds an overridable Click hook to pins; the default does nothing.
 */
using UnityEngine;

public class PinClickable : PinBase {

	public virtual void Click()
	{
	}
	
}
