/*
 * A level step that completes when the active aircraft's landing gear is fully DOWN; the tutorial
 * highlight ends as soon as the gear starts moving down.
 */
using UnityEngine;

public class LevelStep_GearDown : LevelStep
{
	TextMessagePool tooSpeed;
	bool tutorialStopped;

    public LevelStep_GearDown(TextMessageEntity _message , string _tutorialControlName = "0_Gear_And_AirBrakeBR", string _tutorialVerb = "gear")
		:base(_message)
    {
        tutorialControlName = _tutorialControlName;
        tutorialVerb = _tutorialVerb;
        solicitMessagesPool = new TextMessagePool(20f,TextMessageEntity.CreateLocalized("msg_geardown_sol_a"),TextMessageEntity.CreateLocalized("msg_geardown_sol_b"));
		tooSpeed = new TextMessagePool(20f,TextMessageEntity.CreateLocalized("msg_geardown_sol_toospeed"));
	}
	
    public override bool isAccomplished()
    {
		if (!tutorialStopped && Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.TODOWN) {
			StopTutorial();
			tutorialStopped = true;
		}
		return Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.DOWN;
    }

	/// <summary>
	/// Adds a separate reminder pool, offered whenever the speed is above 150.
	/// </summary>
	public override void chechForOtherSolicitMessage() {
		if (StateManager.ActiveStateManager.Speed > 150f) {
			tooSpeed.ShowIfCan();
		}
	}
}
