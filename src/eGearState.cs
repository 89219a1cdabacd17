/// <summary>
/// Stato del carrello: su, giù, in salita, in discesa, in sblocco (tentativo di riparazione a carrello giù).
/// </summary>
public enum eGearState
{
	UP,
	DOWN,
	TOUP,
	TODOWN,
	UNLOCK
}
