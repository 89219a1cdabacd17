/*
 * Completes when the chosen tank's ratio from getTankRatio drops below targetLevel. Whatever
 * tutorial control and verb are passed in, the constructor replaces them with the fuel panel and
 * that side's defuel button. The tutorial is stopped on the first poll in which that side is
 * defueling.
 */
using UnityEngine;

public class LevelStep_Defuel : LevelStep
{
    private FuelManager.TankPosition tankPosition;
    private float targetLevel;

    /// <summary>
    /// Makes StopTutorial run at most once per instance; nothing here ever clears it.
    /// </summary>
    private bool tutorialStopped;
    public LevelStep_Defuel(TextMessageEntity _message, FuelManager.TankPosition _tankPosition, float level, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        tankPosition = _tankPosition;
        targetLevel = level;

        tutorialControlName = "4_FuelPanel";
        tutorialVerb = tankPosition == FuelManager.TankPosition.Left ? "click_defuelLeft" : "click_defuelRight";
    }

    override public bool isAccomplished()
    {
        if (
            !tutorialStopped &&
                (tankPosition == FuelManager.TankPosition.Left && InputManager.ActiveInputManager.isDefuelingLeft ||
                tankPosition == FuelManager.TankPosition.Right && InputManager.ActiveInputManager.isDefuelingRight)
             )
        {
            StopTutorial();
            tutorialStopped = true;
        }
        return (Level.ActiveLevel.ActiveAircraft.fuelManager.getTankRatio(tankPosition) < targetLevel);
    }
}
