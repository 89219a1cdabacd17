/*
 * Completes when the challenger reports isCompleted and the game state is not GAMEOVER. Each poll
 * also drives the controller by calling its Update.
 */
using UnityEngine;

/// <summary>
/// Step Completato quando viene inseguito il Challenger Velico
/// </summary>
public class LevelStep_Challenger : LevelStep
{
    ChallengerController challenger;
    public LevelStep_Challenger(ChallengerController _challenger)
        : base(null)
    {
        challenger = _challenger;
    }

    override public bool isAccomplished()
    {
        challenger.Update();
        if (challenger.isCompleted && Master.GameState != eGameState.GAMEOVER)
        {
            return true;
        }
        return false;
    }
}
