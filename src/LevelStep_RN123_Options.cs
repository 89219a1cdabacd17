/*
 * A level step for Aircraft_RN123 whose goal is set by controllo: the nose open (MUSO_APERTO), the
 * Pedana open (PEDANA_APERTA), or both closed (TUTTO_CHIUSO).
 */
using UnityEngine;

public class LevelStep_RN123_Options : LevelStep
{

    public enum ControlType
    {
        MUSO_APERTO,
        PEDANA_APERTA,
        TUTTO_CHIUSO
    }

    ControlType controllo;
    Aircraft_RN123 aircraft;

    public LevelStep_RN123_Options(TextMessageEntity _message, ControlType _controllo, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        controllo = _controllo;
    }

    public override void Init()
    {
        // Precondition: the active aircraft must be an Aircraft_RN123, since the cast gives null
        // otherwise and isAccomplished calls methods on it.
        aircraft = Level.ActiveLevel.ActiveAircraft as Aircraft_RN123;
        base.Init();
    }

    public override bool isAccomplished()
    {
        if (controllo == ControlType.MUSO_APERTO)
        {
            // The nose highlight stops once option A is on, even before NoseIsOpened reports true;
            // option B does the same for the Pedana.
            if (InputManager.ActiveInputManager.isAircraftOptionAOn)
            {
                Manager.instance.getControl("4_Nose").StopEvidence();
            }

            return aircraft.NoseIsOpened();
        }
        else if (controllo == ControlType.PEDANA_APERTA)
        {
            if (InputManager.ActiveInputManager.isAircraftOptionBOn)
            {
                Manager.instance.getControl("4_Pedana").StopEvidence();
            }

            return aircraft.PedanaIsOpened();
        }
        else if (controllo == ControlType.TUTTO_CHIUSO)
        {
            return aircraft.NoseIsClosed() && aircraft.PedanaIsClosed();
        }
        return false;
    }

}
