/*
 * Implements a three-position selector: a drag picks 0 (up), 1 (sideways) or 2 (down), shows that
 * position's green led and label, and rotates the background to a set angle. A tutorial verb of
 * the form "TutN" shows the orange led and label for N and moves a finger sprite along N's
 * direction as evidence grows, switching the sprite between pressed and released. Releasing a
 * press sends OnSelectionChange.
 */
using UnityEngine;

public class SingleControlManager_Selector : SingleControlManager {
	
	public Vector3 fingerMove = new Vector3(100f, 100f, 0f);
	private Vector3 fingerPositionStart;
	private Vector3 fingerDirection;
	
	public float SelectionRotationUp = -64f;
	public float SelectionRotationCenter = 0f;
	public float SelectionRotationBottom = 64f;
	
	public Color LabelColor = Color.green;
	public Color TutorialLabelColor = new Color(1f, 0.5f, 0f, 1f);

	/// <summary>
	/// Assigning this turns every led and label off and makes LedOn fully transparent.
	/// </summary>
	public const int NOSELECTION = -99;
	
	/// <summary>
	/// Starts at -1, so the assignment in Awake always counts as a change and sets up all widgets.
	/// </summary>
	private int _selectedIndex = -1;
	public int SelectedIndexAtStart = 1;
	
	private UIWidget backgroundWidget;
	
	private UIWidget panelWidget;
	
	private UISprite fingerWidget;
	
	private UIWidget[] labelWidget;
	private UIWidget[] greenLedWidget;
	private UIWidget[] orangeLedWidget;
	
	private UIWidget ledOn;
	
	private Vector2 dragTotal = Vector2.zero;
	
	private int tutorialIndex = 0;
	
	void RevealWidget() {
		backgroundWidget = transform.FindChild("Background").GetComponent<UIWidget>();
		panelWidget = transform.FindChild("Panel").GetComponent<UIWidget>();
		ledOn = (UIWidget)backgroundWidget.transform.Find("LedOn").GetComponent<UIWidget>();
		
		fingerWidget = transform.FindChild("finger").GetComponent<UISprite>();
		fingerPositionStart = fingerWidget.transform.localPosition;
		
		// Children must be named Label0 to Label2, Led0 to Led2 and Tut0 to Tut2.
		labelWidget = new UIWidget[3];
		greenLedWidget = new UIWidget[3];
		orangeLedWidget = new UIWidget[3];
		for (int i = 0; i < 3; ++i) {
			labelWidget[i] = transform.FindChild("Label" + i.ToString()).GetComponent<UIWidget>();
			greenLedWidget[i] = transform.FindChild("Led" + i.ToString()).GetComponent<UIWidget>();
			orangeLedWidget[i] = transform.FindChild("Tut" + i.ToString()).GetComponent<UIWidget>();
		}
	}
	
	public int SelectedIndex {
		get {
			return _selectedIndex;
		}
		set {
			// Assigning the current value does nothing at all.
			if (_selectedIndex != value) {
				_selectedIndex = value;
				for (int i = 0; i < 3; ++i) {
					greenLedWidget[i].gameObject.SetActive(i == _selectedIndex);
					labelWidget[i].gameObject.SetActive(i == _selectedIndex);
				} 
			
				if (_selectedIndex != NOSELECTION) {
					// Any index other than 0 or 1 gets the bottom angle, e.g. 2 gives 64 degrees
					// with the defaults.
					backgroundWidget.transform.localEulerAngles = new Vector3(
						0f, 
						0f, 
						SelectedIndex == 0 ? SelectionRotationUp :
						SelectedIndex == 1 ? SelectionRotationCenter :
						SelectionRotationBottom);
			
					ledOn.color = Color.white;
				} else {
					ledOn.color = new Color(0f, 0f, 0f, 0f);
				}
			}
		}
	}
	
	override protected void Awake() {
		RevealWidget();
		SelectedIndex = SelectedIndexAtStart;
		
		base.Awake();
	}
	
	override public void setAlpha(float alpha) {
		backgroundWidget.color = new Color(1f, 1f, 1f, alpha);
		
		// Labels fade with getVisibilityRatio instead of the alpha argument, and they keep
		// LabelColor's RGB.
		Color labelColor = new Color(1f, 1f, 1f, getVisibilityRatio());
		Color onLabelColor = new Color(LabelColor.r, LabelColor.g, LabelColor.b, getVisibilityRatio());
		
		panelWidget.color = labelColor;
		
		for (int i = 0; i < 3; ++i) {
			greenLedWidget[i].color = labelColor;
			
			labelWidget[i].color = onLabelColor;
		}
	}
	
	override public void setEvidence(float evidence, string verb) {
		Color color = new Color(1f, evidence, evidence, 1f);
		
		// Orange leds fade in using evidence as their alpha.
		Color whiteColor = new Color(1f, 1f, 1f, evidence);
		
		backgroundWidget.color = color;
		
		panelWidget.color = Color.white;
		
		for (int i = 0; i < 3; ++i) {
			greenLedWidget[i].color = Color.white;
			orangeLedWidget[i].color = whiteColor;
		}
		
		// The finger appears once evidence passes 0.15.
		fingerWidget.gameObject.SetActive(evidence > 0.15f);
		// The ratio is 0 at evidence 0.45 and 1 at 0.7, e.g. 0.575 gives 0.5 before the cubic
		// ease-in is applied.
		float displacementRatio = Mathf.Clamp01((evidence - 0.45f) / 0.25f);
		fingerWidget.transform.localPosition = fingerPositionStart + 
			fingerDirection * Easing.EaseIn(displacementRatio, EasingType.Cubic);
		
		// The flag is true below 0.3 and above 0.85 and false in between.
		bool pressedOrUnpressed = evidence < 0.3f || evidence > 0.85f;
		setSpriteForClickSimulation(fingerWidget, pressedOrUnpressed);
	}

	override protected void showEvidenceVerb(string verb) {
		
		// The verb must be three characters followed by a number, e.g. "Tut2" gives 2; int.Parse
		// throws on anything else.
		tutorialIndex = int.Parse(verb.Substring(3));
		
		fingerWidget.spriteName = fingerUpSpriteName;
		fingerWidget.gameObject.SetActive(true);
		
		// Index 0 moves the finger up, 1 right and 2 down, the same as the drag mapping in OnDrag.
		fingerDirection = Vector3.up * fingerMove.y;
		if (tutorialIndex == 1) fingerDirection = Vector3.right * fingerMove.x;
		if (tutorialIndex == 2) fingerDirection = Vector3.down * fingerMove.y;
		
		for (int i = 0; i < 3; ++i) {
			orangeLedWidget[i].gameObject.SetActive(verb.Equals("Tut" + i.ToString()));
			labelWidget[i].gameObject.SetActive(verb.Equals("Tut" + i.ToString()));
		} 
	}
	
	override protected void hideEvidenceVerb(string verb) {
		fingerWidget.gameObject.SetActive(false);
		
		for (int i = 0; i < 3; ++i) {
			orangeLedWidget[i].gameObject.SetActive(false);
			// Only the label for the real selection is shown again.
			labelWidget[i].gameObject.SetActive(i == _selectedIndex);
		} 
	}
	
	override public void OnPress(bool isPressed) {
		// The drag total is cleared on every change of press state, so each gesture starts from
		// zero; the message is sent only on release.
		if (isCurrentlyPressed != isPressed) {
			dragTotal = Vector2.zero;
			if (!isPressed) 
				gameObject.SendMessage("OnSelectionChange", SendMessageOptions.DontRequireReceiver);
		}
		
		base.OnPress(isPressed);
	}
	
	void OnDrag(Vector2 delta) {
		dragTotal += delta;
		// A squared length above 30 means roughly 5.5 units of travel.
		if (dragTotal.sqrMagnitude > 30) {
			int newSelection = SelectedIndex; 
			// Mostly horizontal drags choose the centre, e.g. (6,-2) gives 1, (1,6) gives 0 and
			// (1,-6) gives 2.
			if (Mathf.Abs(dragTotal.x) > Mathf.Abs(dragTotal.y))
				newSelection = 1;
			else if (dragTotal.y > 0)
				newSelection = 0;
			else
				newSelection = 2;
			
			// The choice is re-evaluated on every drag event, so it can change within one gesture;
			// the sound plays only on a real change.
			if (newSelection != SelectedIndex) {
				if (audio) audio.Play();
				SelectedIndex = newSelection;
			}
		}
	}
}
