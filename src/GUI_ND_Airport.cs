/*
 * Places the target marker on a navigation display. Each update it measures the ground distance
 * and bearing from the aircraft to the navigation target and picks a range scale in
 * 3-nautical-mile steps. It then moves the marker, its label and the direction pointer to match.
 * The same scale sets the three ring labels and the sizes of the marker and meteo widgets. ratio
 * is read once in Awake, so the parent object must carry SingleControlManager_ClippedPanel.
 */
using UnityEngine;

public class GUI_ND_Airport : UpdateEveryBase {
	
	float ratio;
	
	public UILabel Scale1;
	public UILabel Scale2;
	public UILabel Scale3;
	public UILabel label;
	
	public Transform direction;
	public Transform helper;
	
	UIWidget widget;
	public UIWidget meteo;
	
	public float targetScale = 500;
	public float currentScale = 500;
	
	
	public  float baseX = 17;
	public  float baseY = 34;
	public  float circleSize = 47f;
	
	// Use this for initialization
	void Awake () {
		
		ratio = transform.parent.GetComponent<SingleControlManager_ClippedPanel>().getScaleRatio();
		widget = GetComponent<UIWidget>();
	}
		
	override protected void UpdateEvery () {
		if(StateManager.ActiveStateManager!=null) {
			
			bool radarDamage = Level.ActiveLevel.ActiveAircraft.damageManager.radar.isCurrentyDamaged;
			
			if(radarDamage) {
				this.gameObject.SetActive(false);
				direction.gameObject.SetActive(false);
				helper.gameObject.SetActive(false);
				label.gameObject.SetActive(false);
			}
			
			Vector3 aircraftPosition = StateManager.ActiveStateManager.AircraftPosition;
			
			float aircraftOrientation = StateManager.ActiveStateManager.AircraftEulerAngles.y;
			
			if(!direction.gameObject.activeSelf && !radarDamage) {
				direction.gameObject.SetActive(true);
			}
			
			if(widget.alpha==0) {
				widget.alpha = 1;
			}
			
			float finalOrientation = aircraftOrientation - StateManager.ActiveStateManager.CurrentNavigationState.targetOrientation.y;
			
			transform.localEulerAngles = new Vector3(0,0,finalOrientation);		
			
			Vector3 targetPosition = StateManager.ActiveStateManager.CurrentNavigationState.targetPosition;
			
			// Distance uses only x and z, so height difference is ignored.
			float dst = Vector2.Distance(new Vector2(aircraftPosition.x,aircraftPosition.z), new Vector2(targetPosition.x, targetPosition.z));
			
			float xDelta = aircraftPosition.x - targetPosition.x;
			float zDelta = aircraftPosition.z - targetPosition.z;
			
			float angle = Mathf.Atan2(xDelta, zDelta) * Mathf.Rad2Deg - 270 - aircraftOrientation;
			
			// Rounds up to the next multiple of 3 nm. For 7,000 m, the whole miles are 3, (3+1)/3
			// = 1, plus 1 is 2, and times 3 gives 6.
			int dNM = (( (int)(dst/1852) + 1 ) / 3 + 1) * 3;
			
			
			// Gives metres per display unit, so each ring step of dNM/3 nm spans circleSize units.
			// For dNM 6 this is 2*1852/47 ≈ 78.8.
			targetScale = (dNM/3*1852) / circleSize;
			
			float x = dst * Mathf.Cos(angle * Mathf.Deg2Rad) / targetScale;
			float z = -dst * Mathf.Sin(angle * Mathf.Deg2Rad) / targetScale;
			
			direction.localEulerAngles = new Vector3(0, 0, -90f - angle);

			label.transform.localPosition = transform.localPosition = new Vector3(x,z,0) + direction.localPosition;
								
			Scale1.text = ((int)(dNM/3)).ToString();
			Scale2.text = ((int)((dNM/3)*2)).ToString();
			Scale3.text = ((int)(dNM)).ToString();
			
			// Shrinks the marker by 10% for each nautical mile of ring spacing above 1; dNM 6
			// gives factor 0.9.
			float factor = 1-((int)(dNM/3)-1)*0.1f;
			
			widget.width = (int)(baseX*ratio *factor);
			widget.height = (int)(baseY*ratio* factor);
			
			meteo.width = meteo.height = (int)(18f / ((dNM/3f) / circleSize));
			
			widget.enabled = StateManager.ActiveStateManager.CurrentNavigationState.isILSAvailable;
		}
	}
}
