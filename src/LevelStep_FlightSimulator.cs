/*
 * Follows the fly plan in free flight. Each poll calls DamagePool and updates the refuel zone,
 * then checks the current route point. Airport points count as reached on landing there, other
 * points on coming within 5 NM. Each hit moves the mission target to the next point, and reaching
 * the last point completes the step.
 */
using System;
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Volo normale in Flight Simulator
/// </summary>
public class LevelStep_FlightSimulator : LevelStep
{
    FlightSimulator.FlightSimulatorType FlightSimulatorType;

    RoutePoint nextTarget;
    int nextTargetIndex;

    public LevelStep_FlightSimulator(FlightSimulator.FlightSimulatorType _FlightSimulatorType, TextMessageEntity me = null, string tutorialTarget = null, string tutorialVerb = null, TextMessagePool solicit = null) :
        base(me, tutorialTarget, tutorialVerb, solicit)
    {
        FlightSimulatorType = _FlightSimulatorType;
        // TakeOff skips point 0 and starts at point 1; a one-point plan leaves no target, so the
        // step never completes. Any other type jumps straight to the last point.
        if (FlightSimulatorType == FlightSimulator.FlightSimulatorType.TakeOff)
        {
            if (Master.FlyPlan.Points.Count == 1)
            {
                nextTarget = null;
                nextTargetIndex = -1;
            }
            else
            {
                selectTarget(1);
            }
        }
        else
        {
            selectTarget(Master.FlyPlan.Points.Count - 1);
        }
    }

    void selectTarget(int index)
    {
        nextTargetIndex = index;
        nextTarget = Master.FlyPlan.Points[nextTargetIndex];
        NavigationManager.SetMissionTarget(nextTarget);
    }

    /// <summary>
    /// LevelStep_FlightSimulator completato appena si arriva alla fine del flyplan
    /// </summary>
    /// <returns></returns>
    override public bool isAccomplished()
    {
        Level.ActiveLevel.ActiveAircraft.damageManager.DamagePool();

        // The refuel zone is active only while Atterrato is true and Speed is under 1.
        Level.ActiveLevel.ActiveAircraft.fuelManager.NotifyRefuelZone(Atterrato && StateManager.ActiveStateManager.Speed < 1);

        if (nextTarget == null)
            return false;
        if (nextTarget.isAirport)
        {
            if (Atterrato && Level.ActiveLevel.ActiveAircraft.AtterratoIn.Equals(nextTarget.Ident))
            {
                // Reaching the last point completes the step. Otherwise the next point becomes the
                // target, and completion waits for later polls.
                if (nextTargetIndex == Master.FlyPlan.Points.Count - 1)
                    return true;
                else
                    selectTarget(nextTargetIndex + 1);
            }
        }
        else
        {
            if (StateManager.ActiveStateManager.MissionNavigationState.distance < 5 * NavigationManager.NM)
            {
                if (nextTargetIndex == Master.FlyPlan.Points.Count - 1)
                    return true;
                else
                    selectTarget(nextTargetIndex + 1);
            }
        }
        return false;
    }

    private bool Atterrato
    {
        get
        {
            return Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE || Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR;
        }
    }
}
