using UnityEngine;

/// <summary>
/// Base delle camere del replay (Level_Replay.SetReplayCamera ne abilita una): quando si abilita
/// prende la MainCamera come figlia e mostra il proprio nome nella vista del replay.
/// </summary>
public class ReplayCamera : MonoBehaviour
{
	public string ReplayCameraName = string.Empty;
	public float InitialFieldOfView = 60f;
	// la camera con cui parte il replay
	public bool Important;
	// scelta anche oltre i 6 km dall'aereo
	public bool AlwaysInclude;
	public bool UseLowShadows;

	protected virtual void OnEnable()
	{
		Level.ActiveLevel.MainCamera.camera.fieldOfView = InitialFieldOfView;
		Level.ActiveLevel.MainCamera.transform.parent = this.transform;
		Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
		Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;

		MenuViewReplay m = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
		if (m != null)
			m.CameraTitle.text = ReplayCameraName.ToUpper();
	}

	// un passo dell'animazione per ogni fotogramma del replay
	public virtual void AnimationStep()
	{
	}

	public virtual void SetZoom(float Zoom)
	{
	}
}
