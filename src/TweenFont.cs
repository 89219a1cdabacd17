/*
 * Switches a UILabel between two fonts instead of blending them: the end font once the tween
 * passes 0.01, the start font at or below that.
 */
using UnityEngine;

public class TweenFont : UITweener
{
	public Font FontStart;
	public Font FontEnd;
	
	protected float _value = 0;
	
	[System.Obsolete("Use 'value' instead")]
	public float alpha { get { return value; } set { this.value = value; } }
	public float value
	{
		get
		{
			return _value;
		}
		set
		{
			_value = value;
			if(_value>0.01f)
				GetComponent<UILabel>().trueTypeFont = FontEnd;
			else
				GetComponent<UILabel>().trueTypeFont = FontStart;
		}
	}
	
	override protected void OnUpdate (float factor, bool isFinished)
	{
		// Lerp from 0 to 1 yields the factor clamped to 0..1.
		value = Mathf.Lerp(0f, 1f, factor);
	}
}
