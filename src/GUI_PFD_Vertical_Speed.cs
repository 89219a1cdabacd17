/*
 * Moves a vertical-speed pointer along y. Vertical speed is divided by 0.3048, multiplied by 60
 * and divided by scale, then eased toward with Lerp. The magnitude is mapped through curve to give
 * the offset from startPosition, and the colour changes when the magnitude passes 1.
 */
using UnityEngine;

public class GUI_PFD_Vertical_Speed : MonoBehaviour {

	public float startPosition = -92;
	public float extension = 54;
	public AnimationCurve curve = AnimationCurve.Linear(0,0,1,1);
	public Color normalColor = Color.red;
	public Color outOfScaleColor = Color.yellow;
	
	public float scale = 100;
	
	private bool currentOutOfScale = false;
	
	private float currentVelocity = 0;
	
	private UIWidget widget;
	
	void Awake() {
		widget = GetComponent<UIWidget>();
		widget.color = normalColor;
		
		currentOutOfScale = false;
		currentVelocity = 0;
	}
	
	void OnEnable() {
		// Snaps to the current reading on enable, so the pointer does not ease from a stale value.
		currentVelocity = (StateManager.ActiveStateManager.VerticalSpeed / 0.3048f)*60 / scale  ;
	}
	
	// Update is called once per frame
	void Update () {
		// While the altitude sensor is damaged, the pointer freezes where it is.
		if(Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged) {
			return;
		}
		
		// With scale 100, 2.54 units per second gives 2.54/0.3048*60 = 500, then 5, which is more
		// than 1 and so out of scale.
		float targetVelocity = (StateManager.ActiveStateManager.VerticalSpeed / 0.3048f)*60 / scale  ;
		
		currentVelocity = Mathf.Lerp(currentVelocity, targetVelocity, Time.deltaTime);
		
		float posValue = Mathf.Abs(currentVelocity);
		
		float curveValue = curve.Evaluate(posValue);
		
		Vector3 p = transform.localPosition;
		
		// curve sees only the magnitude and Sign restores the direction. At a curve value of 1,
		// the pointer sits extension units from startPosition.
		p.y = startPosition + extension * curveValue * Mathf.Sign(currentVelocity);

		transform.localPosition = p;
		
		bool newValue = posValue > 1 ? true : false;
		
		if(newValue != currentOutOfScale) {
			currentOutOfScale = newValue;
			
				
			widget.color = currentOutOfScale ? outOfScaleColor : normalColor;
		
		}
	}
}
