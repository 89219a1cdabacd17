/*
 * A level step that, on Init, empties the left or right fuel tank of the active aircraft, chosen
 * by the constructor's tank position.
 */
using UnityEngine;

public class LevelStep_RemoveFuel : LevelStep
{
    private FuelManager.TankPosition tank;

    public LevelStep_RemoveFuel(FuelManager.TankPosition _tankPosition) : base(null)
    {
        tank = _tankPosition;
    }

    public override void Init()
    {
        base.Init();
        // Any other tank position leaves both tanks unchanged.
        if (tank == FuelManager.TankPosition.Left)
        {
            Level.ActiveLevel.ActiveAircraft.fuelManager.leftQuantity = 0;

        }
        if (tank == FuelManager.TankPosition.Right)
        {
            Level.ActiveLevel.ActiveAircraft.fuelManager.rightQuantity = 0;

        }
    }
}
