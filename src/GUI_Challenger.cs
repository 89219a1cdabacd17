/*
 * Only holds references to time, cap sprite and value labels; no behaviour.
 */
using UnityEngine;

public class GUI_Challenger : MonoBehaviour {

	public UILabel timeLabel;
	
	public UISprite capSprite;
	
	public UILabel targetValue;
	public UILabel currentValue;
	public UILabel addValue;
}
