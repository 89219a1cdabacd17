/*
 * Passes the current gate step when the aircraft's fuselage collider enters this trigger during
 * unpaused play and this object is that step's target; other colliders and step types are ignored.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (Master.GameState != eGameState.PLAYING || Master.Paused || other.name != "FuseCollider" || !(other.gameObject.transform.parent != null) || !(other.gameObject.transform.parent.GetComponent<Aircraft>() != null))
        {
            return;
        }
        LevelStep_Gate levelStep_Gate = Level.ActiveLevel.CurrentStep as LevelStep_Gate;
        if (levelStep_Gate != null && base.gameObject == levelStep_Gate.TargetGO)
        {
            levelStep_Gate.Pass();
        }
    }
}
