/*
 * Drives one landing gear indicator lamp. Each UpdateEvery call maps the active aircraft's gear
 * state, and whether current gear damage involves this lamp's gearInvolved, to a lamp State and a
 * blink phase. The widget is recoloured only when either of these changes. The widget is fetched
 * in Awake, so it must exist before the first update.
 */
using UnityEngine;

public class GUI_GearLight : UpdateEveryBase {
    
    public enum State {UNKNOW, UP, MOVING, DOWN, UNLOCK};
	
	UIWidget widget;
	
	public float blinkCicleTime = 0.5f;

	public Color GearUpColor = Color.white, GearDownColor = Color.green, GearMovingColor = Color.yellow, AllarmColor = Color.red;
	
	public bool checkOnlyAllarm;

	public DamagesManager.GearInvolved gearInvolved;
	
	public State currentState = State.UNKNOW;
	private bool currentBlinkState = false;
	
	void Awake() {
		widget = GetComponent<UIWidget>();
	}
	
	protected override void UpdateEvery(){
		Aircraft ac = Level.ActiveLevel.ActiveAircraft;
		
		State newStates = State.UNKNOW;
		// Starts from the stored phase, so steady states (UP, DOWN) keep the last phase and only a
		// State change can trigger a recolour.
		bool blinkStates = currentBlinkState;
		if (ac.LandingGearState == eGearState.UP) {
			newStates = State.UP;
		} else if (ac.LandingGearState == eGearState.TOUP || ac.LandingGearState == eGearState.TODOWN) {
			newStates = State.MOVING;
			// The lamp is on in the second half of each cycle: with 0.5 s, Time.time 1.3 gives 0.3
			// > 0.25, so it is on.
			blinkStates = (Time.time%blinkCicleTime) > blinkCicleTime/2;
		} else if (ac.LandingGearState == eGearState.DOWN) {
			// Gear reported down while damaged on this lamp's own gear shows as a blinking UNLOCK
			// alarm.
			if(ac.damageManager.gear.isCurrentyDamaged && ac.damageManager.gearInvolved == this.gearInvolved){
				newStates = State.UNLOCK;
				blinkStates = (Time.time%blinkCicleTime) > blinkCicleTime/2;
			}else {
				newStates = State.DOWN;
			}
		} else if (ac.LandingGearState == eGearState.UNLOCK) {
			// An UNLOCK gear state shows as blinking MOVING only for the damaged gear; other lamps
			// read DOWN.
			if(ac.damageManager.gear.isCurrentyDamaged && ac.damageManager.gearInvolved == this.gearInvolved){
				newStates = State.MOVING;
				blinkStates = (Time.time%blinkCicleTime) > blinkCicleTime/2;
			}else {
				newStates = State.DOWN;
			}
		}
		
		if(newStates != currentState || blinkStates != currentBlinkState){
			currentState = newStates;
			currentBlinkState = blinkStates;
			
			// In alarm-only mode the lamp stays GearUpColor except during the on phase of UNLOCK.
			if(this.checkOnlyAllarm){
				if(currentState == State.UNLOCK && currentBlinkState){
					widget.color = AllarmColor;
				}else{
					widget.color = GearUpColor;
				}
			}else{
				if(currentState == State.UP){
					widget.color = GearUpColor;
				}
				if(currentState == State.MOVING){
					widget.color = (currentBlinkState?GearMovingColor:GearUpColor);
				}
				if(currentState == State.DOWN){
					widget.color = GearDownColor;
				}
				// Outside alarm-only mode, UNLOCK is a steady AllarmColor and the blink phase is
				// ignored.
				if(currentState == State.UNLOCK){
					widget.color = AllarmColor;
				}
			}
		}
	}
}
