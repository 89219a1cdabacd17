using UnityEngine;

/// <summary>
/// Manopola dell'autopilota (3_SPD, 3_HDG, 3_ALT, 3_VS): riceve da InputRotor la rotazione in gradi e la passa a InputManager.
/// </summary>
public class GUI_AutoPilot_NGUI : MonoBehaviour
{
	public LevelStep_Autopilot.AutoPilot autoPilot;

	public void OnRotate(float angle)
	{
		InputManager.ActiveInputManager.RotateAutoPilot(autoPilot, angle);
	}
}
