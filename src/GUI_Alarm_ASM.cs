/*
 * Lights the alarm while the aircraft's asm part reports damage.
 */
using UnityEngine;

public class GUI_Alarm_ASM : GUI_Alarm_Base
{
	protected override bool isInAlarm ()
	{
		return Level.ActiveLevel.ActiveAircraft.damageManager.asm.isCurrentyDamaged;
	}
}
