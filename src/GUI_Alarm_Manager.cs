using UnityEngine;

/// <summary>
/// Allarmi di volo calcolati dall'aereo attivo: stallo in volo, freni aerodinamici chiesti ma guasti.
/// Mentre un allarme è acceso, se abilitata, suona la musica d'allarme.
/// </summary>
public class GUI_Alarm_Manager : MonoBehaviour
{
	public const int ALR_STALL = 0;
	public const int ALR_AIRBRAKE = 1;

	public static GUI_Alarm_Manager instance;

	public bool alarmMusicEnabled = true;
	public int alarmMusic = 3;				// indice del brano in BackgroundMusicManager

	private bool[] allarmi = new bool[2];
	private bool musica;

	void Awake()
	{
		instance = this;
	}

	public bool isInAlarm(int alarm)
	{
		return allarmi[alarm];
	}

	public bool isAlarmOn
	{
		get { return allarmi[ALR_STALL] || allarmi[ALR_AIRBRAKE]; }
	}

	void Update()
	{
		Aircraft a = Level.ActiveLevel != null ? Level.ActiveLevel.ActiveAircraft : null;
		if (a == null)
			return;
		allarmi[ALR_STALL] = a.Stallo && (a.Stato == eAereoState.INVOLO || a.Stato == eAereoState.ATTERRAGGIO);
		allarmi[ALR_AIRBRAKE] = InputManager.ActiveInputManager.Airbrake > 0.05f && a.damageManager.airBrake.isCurrentyDamaged;

		bool suona = isAlarmOn && alarmMusicEnabled && Master.GameState == eGameState.PLAYING && !Master.Replay;
		if (suona != musica)
		{
			musica = suona;
			if (suona)
				BackgroundMusicManager.FadeToMusic(alarmMusic);
			else
				BackgroundMusicManager.Stop(alarmMusic);
		}
	}
}
