/*
 * Scrolls a tape-style ruler. getValue gives the shown value and getTargetValue gives a target;
 * both are 0 in the base and overridden by subclasses. The value is eased each frame, and the
 * texture and tick labels scroll with it. Label numbers are rewritten when the value crosses a
 * stepValue boundary, and the targetValue marker is offset by the clamped difference.
 */
using UnityEngine;

public class GUI_Ruler : MonoBehaviour {

	public Transform targetValue;
	public float ratio = 0.1f;
	public float textureU = 1f;
	public float textureV = 10f;
	public float labelStep = -16;
	
	public int stepValue = 20;
	
	private Transform tickLabel;
	private UITexture texture;
	
	private UILabel[] labels;
	
	private float currentValue = 0;
	
	private int currentScaleFactor = -1;
	
	void Awake () {
		texture = GetComponent<UITexture>();
		tickLabel = transform.GetChild(0);
		
		labels = tickLabel.GetComponentsInChildren<UILabel>();
	}
	
	void Start () {
	}
	
	virtual protected float getValue() {
		return 0;
	}
	
	virtual protected float getTargetValue() {
		return 0;
	}
	
	void OnEnable () {
		currentValue = getValue();
	}
	
	void Update () {
		
		float sValue = getValue();
		currentValue = Mathf.Lerp(currentValue, sValue, Time.deltaTime);
		
		// With stepValue 20, a value of 47 gives factor 2. The labels then start at 40 + 50 = 90
		// and step down: 70, 50, and so on.
		int tmpScaleFactor = (int)(currentValue) / stepValue;
		
		if(currentScaleFactor != tmpScaleFactor) {
			currentScaleFactor = tmpScaleFactor;
			
			int startScale = currentScaleFactor * stepValue + (int)(stepValue * 2.5f);
		 
			
			foreach( UILabel label in labels) {
				label.text = startScale.ToString();
				startScale -= stepValue;
			}
		}
		
		// Clamped to ±4.5 label steps, so a distant target pins the marker at the tape's edge.
		float newY = Mathf.Clamp(( getTargetValue()  - currentValue) * ratio  * labelStep, labelStep * 4.5f, -labelStep * 4.5f );
		
		targetValue.transform.localPosition = Vector3.down * newY;
		
		texture.uvRect = new Rect( 0, (currentValue*ratio)%1, textureU , textureV);
		
		tickLabel.localPosition = Vector3.up * ((currentValue*ratio)%2) * labelStep;
	}
}
