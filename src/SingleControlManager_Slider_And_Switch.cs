/*
 * Drives a combined control made of a slider and a toggle switch on one object. Child widgets are
 * found by name. Checked swaps which of the background and checkmark widgets is visible and
 * clickable. setEvidence and the show/hide overrides highlight the brake or gear part. With
 * AutoReturn, Update eases the slider back to ReleasePosition whenever it isn't pressed or being
 * driven by keys.
 */
using UnityEngine;

public class SingleControlManager_Slider_And_Switch : SingleControlManager {
	public float ReturnVelocity=10;
    public float ReleasePosition;
	public bool AutoReturn=true;
    protected UISlider slider;
	
	private UIWidget backgroundWidget;
	private UIWidget sliderWidget;
	private UIWidget thumbWidget;
	private UIWidget checkmarkWidget;
	
	private Vector3 brakeEvidenceOriginalPosition;
	private UIWidget brakeEvidenceWidget;
	private UIWidget gearEvidenceWidget;
	
	public float evidenceArrowMoveAmount=30;
	
	/// <summary>
	/// Looks children up by fixed names. A child missing from the hierarchy fails here, and Awake
	/// fails with it.
	/// </summary>
	private void RevealWidget()
	{
		sliderWidget=transform.FindChild("Slider").GetComponent<UIWidget>();
		slider=sliderWidget.GetComponent<UISlider>();
		
		thumbWidget=transform.FindChild("Thumb").GetComponent<UIWidget>();
		brakeEvidenceWidget=thumbWidget.transform.FindChild("brakeEvidence").GetComponent<UIWidget>();
		// Stored so that setEvidence can offset the brake arrow from its resting place instead of
		// moving it further each call.
		brakeEvidenceOriginalPosition=brakeEvidenceWidget.transform.localPosition;
		
		backgroundWidget=transform.FindChild("Background").GetComponent<UIWidget>();
		checkmarkWidget=transform.FindChild("Checkmark").GetComponent<UIWidget>();
		
		gearEvidenceWidget=transform.FindChild("gearEvidence").GetComponent<UIWidget>();
	}
	
	/// <summary>
	/// Time of the last key command; Update suspends auto-return for 0.05 s after it.
	/// </summary>
	public float lastKeyCommand;
	
	
	
	/// <summary>
	/// Widgets are found before Checked is applied, because the setter writes to them. Base Awake
	/// runs last.
	/// </summary>
	protected override void Awake() {
		RevealWidget();
		Checked=startChecked;
        base.Awake();
    }
	
	
	public bool startChecked;
	
	private bool _checked=true;
	public bool Checked{
		get{
			return _checked;
		}
		set{
			// Resolves widgets when the setter runs before Awake.
			if(backgroundWidget==null){
				RevealWidget();	
			}
			// Exactly one of background and checkmark is shown and accepts clicks, so a click
			// always lands on the widget for the current state.
			backgroundWidget.enabled=!value;
			checkmarkWidget.enabled=value;
			
			backgroundWidget.collider.enabled=!value;
			checkmarkWidget.collider.enabled=value;
			
			_checked=value;
		}
	}
	
	
	public override void setAlpha(float alpha){
		Color transparentWhite=new Color(1,1,1,alpha);
		
		backgroundWidget.color=transparentWhite;
		sliderWidget.color=transparentWhite;
		thumbWidget.color=transparentWhite;
		checkmarkWidget.color=transparentWhite;
	}
	

	public AnimationCurve brakeCurve;
	public override void setEvidence(float evidence,string verb){
		
		Color transparentWhite=new Color(1,1,1,evidence);
		
		if(verb.Equals("brake")){
			// For the brake, evidence 1 leaves the thumb white and lower values tint it towards
			// red. The arrow drops by evidenceArrowMoveAmount times the curve value: with 30 and a
			// curve value of 0.5 it sits 15 units below its original position.
			thumbWidget.color=new Color(1,evidence,evidence,1);
			brakeEvidenceWidget.color=transparentWhite;
			
			brakeEvidenceWidget.transform.localPosition=brakeEvidenceOriginalPosition-Vector3.up*evidenceArrowMoveAmount*brakeCurve.Evaluate(evidence);
		}
		else{
			gearEvidenceWidget.color=transparentWhite;
		}
	}
	
	
	
	public void SwitchDrag(){
		OnSwitchClick();
	}
	
	
	protected override void showEvidenceVerb (string verb)
	{
		// Resets every part to opaque white before highlighting, and activates only the arrow
		// matching the verb.
		backgroundWidget.color=Color.white;
		sliderWidget.color=Color.white;
		checkmarkWidget.color=Color.white;
		thumbWidget.color=Color.white;
		
		gearEvidenceWidget.gameObject.SetActive(verb.Equals("gear"));
		brakeEvidenceWidget.gameObject.SetActive(verb.Equals("brake"));
	}
	
	protected override void hideEvidenceVerb (string verb)
	{
		gearEvidenceWidget.gameObject.SetActive(false);
		brakeEvidenceWidget.gameObject.SetActive(false);
	}
	
	
	float lastClickTime;
	public virtual void OnSwitchClick() {
        // Clicks within 0.25 s of the last accepted one are ignored, so a drag and a click can't
        // toggle twice.
        if (Time.time - lastClickTime > .25f)
        {
            Checked = !Checked;
            // SendMessage calls OnSwitch on the components of this GameObject, with no argument; a
            // missing receiver is allowed.
            SendMessage("OnSwitch", SendMessageOptions.DontRequireReceiver);
            lastClickTime = Time.time;
        }
	}
	
	public override void setIsControlEnabled (bool enabled)
	{
		
		// Enabling turns on both the background and checkmark colliders whatever Checked is, and
		// disabling turns off both.
		collider.enabled=enabled;
		backgroundWidget.collider.enabled=enabled;
		checkmarkWidget.collider.enabled=enabled;
	}

	
	protected override void Update() {
		// While paused, neither the base update nor auto-return runs.
		if(Master.Paused){return;}
		
        base.Update();
		
		if(!AutoReturn){return;}
		
		// The lerp only approaches ReleasePosition, so the slider eases back over several frames.
		// Each key command postpones this by 0.05 s, so keyboard input isn't pulled straight back.
		if (!isCurrentlyPressed && slider.value != ReleasePosition&&Time.time>lastKeyCommand+.05f) {
            slider.value = Mathf.Lerp(slider.value, ReleasePosition, Time.deltaTime * ReturnVelocity);
        }
		
    }
	
	/// <summary>
	/// Key handlers call this on each command to keep auto-return from fighting them.
	/// </summary>
	public void KeyCommand(){
		lastKeyCommand=Time.time;
	}
}
