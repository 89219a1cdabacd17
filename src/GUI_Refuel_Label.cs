/*
 * Shows refuel status text for the active aircraft. The panel is hidden through the hider outside
 * the refuel zone, or two seconds after refueling completes. Text changes are skipped while paused
 * or in replay, but the hide logic still runs.
 */
using UnityEngine;

public class GUI_Refuel_Label : GUI_UpdateEvery_Label {

    float timeRefuelCompleted = 0f;

    public SingleControlManager_Hider hider;

    protected override void UpdateEvery() {
        string value = "";
        FuelManager.RefuelStateEnum state = Level.ActiveLevel.ActiveAircraft.fuelManager.RefuelState;
        // States not matched below leave value empty, which clears the label.
        if (!Master.Paused && !Master.Replay) {
            if (state != FuelManager.RefuelStateEnum.NonInZone) {
                if (state == FuelManager.RefuelStateEnum.InZoneStarting) {
                    value = string.Format(Localization.Get("REFUEL_START"), Level.ActiveLevel.ActiveAircraft.fuelManager.RefuelTimeLeftToStart);
                }
                if (state == FuelManager.RefuelStateEnum.InZoneRefueling) {
                    value = string.Format(Localization.Get("REFUEL_DOING"), Level.ActiveLevel.ActiveAircraft.fuelManager.RefuelPercentage);
                }
                if (state == FuelManager.RefuelStateEnum.InZoneRefuelComplete) {
                    value = Localization.Get("REFUEL_COMPLETED");
                }
                if (state == FuelManager.RefuelStateEnum.InZoneButEngineOn) {
                    value = Localization.Get("REFUEL_TURNOFF");
                }
                // Writing only on change also means the completion deadline is set once, when the
                // completed text first appears, not on every call.
                if (!value.Equals(label.text)) {
                    label.text = value;
                    if (state == FuelManager.RefuelStateEnum.InZoneRefuelComplete) {
                        // E.g. completion shown at Time.time 50 keeps the panel visible until 52.
                        timeRefuelCompleted = Time.time + 2f;
                    }
                }
            }
        }
        // && binds before ||: the panel hides when out of the zone, or when refueling is complete
        // and its deadline has passed.
        if (state == FuelManager.RefuelStateEnum.InZoneRefuelComplete && timeRefuelCompleted < Time.time || state == FuelManager.RefuelStateEnum.NonInZone) {
            if (!hider.isHide) {
                hider.isHide = true;
            }
        } else {
            if (hider.isHide) {
                hider.isHide = false;
            }
        }
    }

}
