/*
 * Drives a two-state switch: Checked shows either the background or the checkmark widget. Clicks,
 * and drag ends, toggle the switch at most once per 0.25 s. Each toggle plays the attached sound,
 * if any, and sends OnSwitch with the new state.
 */
using UnityEngine;

public class SingleControlManager_Switch : SingleControlManager {
	
	private UIWidget backgroundWidget;
	private UIWidget checkmarkWidget;

	public bool startChecked;
	
	private void RevealWidget()
	{
		
		backgroundWidget=transform.FindChild("Background").GetComponent<UIWidget>();
		checkmarkWidget=transform.FindChild("Checkmark").GetComponent<UIWidget>();
	}
	
	
	/// <summary>
	/// Widgets are found before Checked is applied, because the setter writes to them.
	/// </summary>
	protected override void Awake() {
		RevealWidget();
        Checked = startChecked;
        base.Awake();
    }
	
	
	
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
			backgroundWidget.enabled=!value;
			checkmarkWidget.enabled=value;
			
			
			_checked=value;
		}
	}
	
	
	public override void setAlpha(float alpha){
		Color transparentWhite=new Color(1,1,1,alpha);

		backgroundWidget.color=transparentWhite;
		checkmarkWidget.color=transparentWhite;
		
	}
	

	float lastClick;
	public virtual void OnClick() {
        // Toggles arriving within 0.25 s of the last accepted one are ignored.
        if (Time.time - lastClick > .25f)
        {
            if (audio) { audio.Play(); }
            Checked = !Checked;
            // Unlike the slider version, this passes the new Checked value to OnSwitch receivers.
            SendMessage("OnSwitch", Checked, SendMessageOptions.DontRequireReceiver);
            lastClick = Time.time;
        }
	}
	
	/// <summary>
	/// A drag that ends on the switch counts as a click, and the same debounce applies.
	/// </summary>
	public virtual void OnDragEnd(){
		OnClick();
	}
	
}
