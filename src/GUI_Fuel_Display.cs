/*
 * Drives a gauge sprite from a 0–1 value. Each frame, the value from getTargetValue sets the
 * sprite's gradient colour, fill amount and z rotation. The base returns the inspector field
 * targetValue, and subclasses override it to read live fuel data.
 */
using UnityEngine;

public class GUI_Fuel_Display : MonoBehaviour {

	public FuelManager.TankPosition tankTarget;
	
	public float baseRotation = 80;
	public float baseFiller = 0.03f;
	public float totalRotation = -170;
	public float totalFiller = 0.47f;
	
	public Gradient gradient;
	
	public int engineIndex = 0;
	
	protected UISprite sprite;
	
	protected float currentAmount = 0;
	
	public float targetValue;
	
	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite>();
	}
	
	void OnEnable () {
		this.currentAmount = getTargetValue();
		setGraphics();
	}
	
	public virtual float getTargetValue() {
		return targetValue;
	}
	
	// Update is called once per frame
	void Update () {
		
		float itv = this.getTargetValue();
		
		currentAmount = itv;
		
		setGraphics();
		
	}
	
	/// <summary>
	/// With the defaults, a value of 0.5 gives fill 0.03 + 0.47*0.5 = 0.265 and rotation 80 +
	/// -170*0.5 = -5 degrees.
	/// </summary>
	protected virtual void setGraphics () {
		sprite.color = gradient.Evaluate(currentAmount);
		sprite.fillAmount = baseFiller + totalFiller * currentAmount;
		transform.localEulerAngles = Vector3.forward *  (baseRotation + totalRotation * currentAmount) ;

	}
}
