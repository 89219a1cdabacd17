using UnityEngine;

/// <summary>
/// Shows a signed whole-number deviation with an up or down arrow, colouring both by how far the
/// value lies past tollerance. Subclasses override getDeltaValue to supply the value each frame.
/// Values inside tollerance, or outside an aligned, in-range approach, hide everything.
/// </summary>
public class GUI_ILS_DeltaLabel : MonoBehaviour {

	UILabel deltaValue;
	UISprite up;
	UISprite down;
	public int tollerance = 10;
	public int limitDelta = 50;
	public Gradient colorizing;
	
	// Use this for initialization
	void Awake () {
		
		deltaValue = transform.Find("DeltaValue").GetComponent<UILabel>();
		
		up = transform.Find("up").GetComponent<UISprite>();
		down = transform.Find("down").GetComponent<UISprite>();

		renderObject(0);
	}
	
	/// <summary>
	/// Holds the value last rendered; Update redraws only when the filtered value differs from it.
	/// </summary>
	int lastValue = 0;
	
	private void renderObject(int value) {
		if(value==0) {
			deltaValue.gameObject.SetActive(false);
			up.gameObject.SetActive(false);
			down.gameObject.SetActive(false);
		} else {
			deltaValue.gameObject.SetActive(true);
			// With tollerance 10 and limitDelta 50, a value of -35 gives ratio (35-10)/50 = 0.5.
			float ratio = Mathf.Clamp01( (Mathf.Abs(value) - tollerance) / (float)limitDelta);
			Color c = up.color = down.color = deltaValue.color = colorizing.Evaluate(ratio);
			float sign = Mathf.Sign(value);
			
			deltaValue.text = (sign>0 ? "+" : "") +  value.ToString();
			// A positive delta shows the down arrow, and a negative one shows the up arrow.
			up.gameObject.SetActive(sign<0);
			down.gameObject.SetActive(sign>0);
		}
		
		lastValue = value;
	}
	
	protected virtual int getDeltaValue() {
		return 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		int tmpValue = getDeltaValue();
		
		if(Mathf.Abs(tmpValue)<tollerance)
			tmpValue = 0;

		if(!StateManager.ActiveStateManager.CurrentNavigationState.isAlignedForLanding || !StateManager.ActiveStateManager.CurrentNavigationState.isInRange)
			tmpValue = 0;
		
		if(tmpValue!=lastValue) {
			renderObject(tmpValue);
		}
		
			
		
	}
}
