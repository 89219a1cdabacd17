/*
 * Switch handler that asks the active aircraft to try repairing the gear selected by gearInvolved.
 */
using UnityEngine;

public class GUI_GearRepair : MonoBehaviour {
    public DamagesManager.GearInvolved gearInvolved;

	public void OnSwitch(){
		Level.ActiveLevel.ActiveAircraft.TryRepairGear(this.gearInvolved);
	}
}
