/*
 * Drives ILS indicators from the current navigation state. It toggles two object groups, plays an
 * on or off clip when range or alignment changes, and rewrites the label while in range. It also
 * eases the two deviation lines toward the clamped horizontal and vertical angles. The current*
 * fields keep the previous frame's state, so changes are found by comparison, and they are
 * refreshed at the end of every Update.
 */
using UnityEngine;

public class GUI_PFD_ILS : MonoBehaviour {

	public GameObject[] ILSActivateObjects;
	public GameObject[] ILSAlignedActivateObjects;
	public AudioClip IlsOnClip;
	public AudioClip IlsOffClip;
	
	public Transform hLine;
	public Transform vLine;
	
	public UILabel label;
	
	public float hLineMoveAmount = 80;
	public float vLineMoveAmount = 60;
	
	float currentH = 0;
	float currentV = 0;
	
	bool currentIsInRange;
	bool currentIsTo = true;
	bool currentIsAlignedForLanding;

	// Use this for initialization
	void Start () {
		foreach(GameObject go in ILSActivateObjects) {
			go.SetActive(false);
		}
		
		foreach(GameObject go in ILSAlignedActivateObjects) {
			go.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		NavigationManager.NavigationState navState = StateManager.ActiveStateManager.CurrentNavigationState;
		
		// A clip starts only if none is already playing, so a change that happens during a clip
		// gets no sound of its own.
		if(navState.isInRange != currentIsInRange || currentIsAlignedForLanding != navState.isAlignedForLanding) {
			foreach(GameObject go in ILSActivateObjects) {
				go.SetActive(navState.isInRange);
			}
			
				foreach(GameObject go in ILSAlignedActivateObjects) {
					// The aligned group needs the aircraft to be both in range and aligned.
					go.SetActive(navState.isInRange && navState.isAlignedForLanding);
				}
			
			
			if(!this.audio.isPlaying) {
				this.audio.clip = navState.isInRange ? IlsOnClip : IlsOffClip;
		
				this.audio.Play();
			}
		}
		
		
		
		if(navState.isInRange) {
			
			if(currentIsTo != navState.isTo || currentIsAlignedForLanding != navState.isAlignedForLanding) {
				label.text = "ILS " + ( navState.isTo ? "TO" : "FROM") + (navState.isAlignedForLanding ? " ALIGN" : "");
			}
			
			// Each frame the Lerp closes a deltaTime*2 share of the gap. Angles beyond ±1 pin a
			// line at its full travel of hLineMoveAmount or vLineMoveAmount.
			currentH = Mathf.Lerp(currentH, Mathf.Clamp(navState.hAngle, -1, 1), Time.deltaTime*2);
			currentV = Mathf.Lerp(currentV, Mathf.Clamp(navState.vAngle, -1, 1), Time.deltaTime*2);
			
			hLine.localPosition = Vector3.up * currentH * hLineMoveAmount;
			vLine.localPosition = Vector3.right * currentV * vLineMoveAmount;
			
		}
		
		currentIsInRange = navState.isInRange;
		currentIsTo = navState.isTo;
		currentIsAlignedForLanding = navState.isAlignedForLanding;
	}
	
	/// <summary>
	/// Switches the runway through NavigationManager's static call.
	/// </summary>
	public void changeRunway() {
		NavigationManager.ChangeRunwayToCurrentTarget();
	}
}
