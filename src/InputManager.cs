using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Comandi del giocatore: tiene i valori dei controlli e li passa all'aereo attivo e ai motori, legge i controlli
/// dei pannelli che nessuno script riceve, la cloche da inclinazione del dispositivo o da tastiera, e inoltra
/// pausa e viste al livello e alle telecamere. Sta sull'oggetto persistente GameGlobal, presente nel menu e nei livelli.
/// </summary>
public class InputManager : MonoBehaviour
{
	private static readonly float[] SCATTI_FLAP = { 0f, 10f, 15f, 25f, 40f };
	// manopole dell'autopilota, nell'ordine di LevelStep_Autopilot.AutoPilot: nodi, gradi, piedi, piedi al minuto
	private static readonly float[] UNITA_AUTOPILOTA = { 0.514444f, 1f, 0.3048f, 0.00508f };
	private static readonly float[] PASSO_AUTOPILOTA = { 5f, 1f, 100f, 100f };
	private const float GRADI_PER_PASSO = 5f;

	public static InputManager ActiveInputManager;

	public float Inversori;
	public float Airbrake;
	public float RudderValue;
	public float moveFuelValue;
	public float OffsetPitch = -55f;		// inclinazione del dispositivo tenuto in posizione neutra
	public Vector2 PanAngle;
	public float Zoom;
	public bool isApuOn;

	private float potenza;
	private float flaps;
	private float[] manette = new float[4];
	private float[] autopilota = { float.NaN, float.NaN, float.NaN, float.NaN };
	private float[] rotazione = new float[4];
	private Dictionary<SingleControlManager, float> controlli = new Dictionary<SingleControlManager, float>();

	void Awake()
	{
		ActiveInputManager = this;
		DontDestroyOnLoad(gameObject);
	}

	private Aircraft aereo
	{
		get { return Level.ActiveLevel != null ? Level.ActiveLevel.ActiveAircraft : null; }
	}

	/// <summary>
	/// Il motore i dell'aereo attivo, null se l'aereo non ce l'ha.
	/// </summary>
	private Engine motore(int i)
	{
		Aircraft a = aereo;
		if (a == null || a.goEngineManager == null || a.goEngineManager.engines == null || i < 0 || i >= a.goEngineManager.engines.Length)
			return null;
		return a.goEngineManager[i];
	}

	#region Valori dei comandi
	public float Potenza
	{
		get { return potenza; }
		set
		{
			potenza = value;
			// a potenza zero con gli inversori aperti i motori spingono con la potenza degli inversori, come con la leva
			Aircraft a = aereo;
			for (int i = 0; i < 4; i++)
				SetEngineRequestPower(i, value == 0f && Inversori > 0f && a != null ? a.PotenzaInversori * Inversori : value);
		}
	}

	public float Flaps
	{
		get { return flaps; }
		set
		{
			flaps = value;
			Aircraft a = aereo;
			if (a != null && !a.damageManager.flaps.isCurrentyDamaged)
				a.SetFlaps(value);
		}
	}

	public eAereoState StatoAereo
	{
		get { return aereo != null ? aereo.Stato : eAereoState.INVOLO; }
	}

	public eGearState StatoLandingGear
	{
		get { return aereo != null ? aereo.LandingGearState : eGearState.DOWN; }
	}

	public bool isAircraftOptionAOn { get { return aereo != null && aereo.OptionA; } }
	public bool isAircraftOptionBOn { get { return aereo != null && aereo.OptionB; } }
	public bool isDefuelingLeft { get { return aereo != null && aereo.defuelLeft; } }
	public bool isDefuelingRight { get { return aereo != null && aereo.defuelRight; } }
	public bool isAutoPilot_SPD_On { get { return AutopilotaAcceso(LevelStep_Autopilot.AutoPilot.SPD); } }
	public bool isAutoPilot_HDG_On { get { return AutopilotaAcceso(LevelStep_Autopilot.AutoPilot.HDG); } }
	public bool isAutoPilot_ALT_On { get { return AutopilotaAcceso(LevelStep_Autopilot.AutoPilot.ALT); } }
	public bool isAutoPilot_VS_On { get { return AutopilotaAcceso(LevelStep_Autopilot.AutoPilot.VS); } }
	#endregion

	#region Comandi dell'aereo
	/// <summary>
	/// Stato iniziale dei comandi all'avvio del livello, prima che i controlli esistano.
	/// </summary>
	public void InitializeInputGUI(int gear, float potenza, Engine.EngineState engineState, float flap)
	{
		controlli.Clear();
		Inversori = Airbrake = RudderValue = moveFuelValue = 0f;
		isApuOn = false;
		for (int i = 0; i < 4; i++)
		{
			autopilota[i] = float.NaN;
			rotazione[i] = 0f;
		}
		Aircraft a = aereo;
		a.LandingGearState = (eGearState)gear;
		Potenza = potenza;
		foreach (Engine m in a.goEngineManager.engines)
			m.initFromState(engineState);
		Flaps = flap;
	}

	public void AnimLandingGearDown()
	{
		if (aereo != null)
			aereo.LandingGearState = eGearState.TODOWN;
	}

	public void AnimLandingGearUp()
	{
		if (aereo != null)
			aereo.LandingGearState = eGearState.TOUP;
	}

	public void setEngineSwitch(int engine, bool value)
	{
		Engine m = motore(engine);
		if (m != null)
			m.EngineSwitch = value;
	}

	public bool getEngineSwitch(int engine)
	{
		Engine m = motore(engine);
		return m != null && m.EngineSwitch;
	}

	public void setEngineManualStarter(int engine, bool value)
	{
		Engine m = motore(engine);
		if (m != null)
			m.StarterRunnig = value;
	}

	public float getEngineRequestPower(int engine)
	{
		Engine m = motore(engine);
		return m != null ? m.requestPower : 0f;
	}

	public void SetEngineRequestPower(int engine, float power)
	{
		Engine m = motore(engine);
		if (m != null)
			m.requestPower = power;
	}

	public void SetEngineThrootlePosition(int engine, float position)
	{
		if (engine < manette.Length)
			manette[engine] = position;
	}

	public float GetEngineThrootlePosition(int engine)
	{
		return engine < manette.Length ? manette[engine] : 0f;
	}

	public void setAircraftOptionA(bool value)
	{
		if (aereo != null)
			aereo.OptionA = value;
	}

	public void setAircraftOptionB(bool value)
	{
		if (aereo != null)
			aereo.OptionB = value;
	}

	public void setDefuelLeft(bool value)
	{
		if (aereo != null)
			aereo.defuelLeft = value;
	}

	public void setDefuelRight(bool value)
	{
		if (aereo != null)
			aereo.defuelRight = value;
	}
	#endregion

	#region Autopilota
	public void setAutoPilot_ALT_On(bool value)
	{
		Autopilota(LevelStep_Autopilot.AutoPilot.ALT, value, autopilota[(int)LevelStep_Autopilot.AutoPilot.ALT]);
	}

	/// <summary>
	/// Quota in piedi; l'autopilota la confronta in metri.
	/// </summary>
	public void setAutoPilot_ALT_Value(float feet)
	{
		Autopilota(LevelStep_Autopilot.AutoPilot.ALT, isAutoPilot_ALT_On, feet);
	}

	public void setAutoPilot_HDG_On(bool value)
	{
		Autopilota(LevelStep_Autopilot.AutoPilot.HDG, value, autopilota[(int)LevelStep_Autopilot.AutoPilot.HDG]);
	}

	public void setAutoPilot_HDG_Value(float degrees)
	{
		Autopilota(LevelStep_Autopilot.AutoPilot.HDG, isAutoPilot_HDG_On, degrees);
	}

	/// <summary>
	/// Rotazione di una manopola dell'autopilota (da InputRotor): un passo ogni GRADI_PER_PASSO gradi, in senso orario cresce.
	/// </summary>
	public void RotateAutoPilot(LevelStep_Autopilot.AutoPilot autoPilot, float angle)
	{
		int i = (int)autoPilot;
		Aircraft a = aereo;
		rotazione[i] += angle;
		int passi = (int)(rotazione[i] / GRADI_PER_PASSO);
		if (passi == 0 || a == null)
			return;
		rotazione[i] -= passi * GRADI_PER_PASSO;
		float valore = float.IsNaN(autopilota[i]) ? ValoreAttuale(a, i) : autopilota[i];
		valore = Mathf.Round(valore / PASSO_AUTOPILOTA[i] + passi) * PASSO_AUTOPILOTA[i];
		if (autoPilot == LevelStep_Autopilot.AutoPilot.HDG)
			valore = Mathf.Repeat(valore, 360f);
		Autopilota(autoPilot, AutopilotaAcceso(autoPilot), valore);
	}

	private bool AutopilotaAcceso(LevelStep_Autopilot.AutoPilot autoPilot)
	{
		Aircraft a = aereo;
		if (a == null)
			return false;
		switch (autoPilot)
		{
			case LevelStep_Autopilot.AutoPilot.SPD: return a.AutoPilot.spdOn;
			case LevelStep_Autopilot.AutoPilot.HDG: return a.AutoPilot.hdgOn;
			case LevelStep_Autopilot.AutoPilot.ALT: return a.AutoPilot.altOn;
			default: return a.AutoPilot.vsOn;
		}
	}

	/// <summary>
	/// Accende o spegne un canale dell'autopilota e ne imposta il valore (nelle unità della manopola); acceso senza valore tiene quello attuale.
	/// </summary>
	private void Autopilota(LevelStep_Autopilot.AutoPilot autoPilot, bool on, float valore)
	{
		Aircraft a = aereo;
		if (a == null)
			return;
		int i = (int)autoPilot;
		if (on && float.IsNaN(valore))
			valore = ValoreAttuale(a, i);
		autopilota[i] = valore;
		bool imposta = !float.IsNaN(valore);
		float v = valore * UNITA_AUTOPILOTA[i];
		AircraftAutopilot p = a.AutoPilot;
		switch (autoPilot)
		{
			case LevelStep_Autopilot.AutoPilot.SPD:
				p.spdOn = on;
				if (imposta) p.spdTarget = v;
				break;
			case LevelStep_Autopilot.AutoPilot.HDG:
				p.hdgOn = on;
				if (imposta) p.hdgTarget = v;
				break;
			case LevelStep_Autopilot.AutoPilot.ALT:
				p.altOn = on;
				if (imposta) p.altTarget = v;
				break;
			default:
				if (on && !p.vsOn) p.altOn = false;	// inserita, la velocità verticale lascia la quota tenuta
				p.vsOn = on;
				if (imposta) p.vsTarget = v;
				break;
		}
	}

	private static float ValoreAttuale(Aircraft a, int i)
	{
		float[] attuali = { a.Velocita, a.transform.eulerAngles.y, a.transform.position.y, a.Velocity.y };
		return Mathf.Round(attuali[i] / UNITA_AUTOPILOTA[i] / PASSO_AUTOPILOTA[i]) * PASSO_AUTOPILOTA[i];
	}
	#endregion

	#region Livello e viste
	public void SetPaused()
	{
		if (Level.ActiveLevel != null)
			Level.ActiveLevel.SetPaused();
	}

	public void SetResumed()
	{
		if (Level.ActiveLevel != null)
			Level.ActiveLevel.SetResumed();
	}

	public void SetViewChanged()
	{
		if (Level.ActiveLevel != null)
			Level.ActiveLevel.NextCameraView();
	}

	/// <summary>
	/// Torna alla vista esterna.
	/// </summary>
	public void SetViewBase()
	{
		Level l = Level.ActiveLevel;
		if (l == null)
			return;
		l.CameraView = 0;
		Master.CameraView = 0;
		l.SetView(0);
		l.ActiveCockpit(true);
	}

	/// <summary>
	/// Azzera sguardo e zoom; con resetCameras riporta al centro anche le telecamere.
	/// </summary>
	public void ResetView(bool resetCameras)
	{
		PanAngle = Vector2.zero;
		Zoom = 0f;
		Level l = Level.ActiveLevel;
		if (!resetCameras || l == null)
			return;
		if (l.CameraGroup != null)
		{
			CameraTouch touch = l.CameraGroup.GetComponent<CameraTouch>();
			if (touch != null)
				touch.Reset();
			CameraSmooth smooth = l.CameraGroup.GetComponent<CameraSmooth>();
			if (smooth != null)
				smooth.Reset();
		}
		CameraCockpitTouch abitacolo = l.InnerCockpitCamera != null ? l.InnerCockpitCamera.GetComponent<CameraCockpitTouch>() : null;
		if (abitacolo != null)
			abitacolo.Reset();
	}

	public void ScreenSleepNever()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void ScreenSleepSystem()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// L'inclinazione attuale del dispositivo diventa quella neutra.
	/// </summary>
	public void SetCalibration()
	{
		if (Input.acceleration == Vector3.zero)
			return;
		OffsetPitch = Beccheggio(Input.acceleration);
		PlayerPrefs.SetFloat("OffsetPitch", OffsetPitch);
	}

	// dispositivo in orizzontale: 0 gradi in piedi, -90 disteso a schermo in su
	private static float Beccheggio(Vector3 g)
	{
		return Mathf.Atan2(g.z, -g.x) * Mathf.Rad2Deg;
	}
	#endregion

	void Update()
	{
		Aircraft a = aereo;
		if (a == null)
			return;
		Telecamere();
		if (Master.Replay)
			return;
		if (!Master.Paused)
			Cloche(a);
		LeggiControlli(a);
		a.AirBrake = Airbrake;
		// gli inversori aperti o chiusi dai tasti a potenza zero: il setter chiede ai motori la potenza degli inversori
		if (potenza == 0f && (Inversori > 0f || a.inversori > 0f))
			Potenza = 0f;
		a.inversori = Inversori;
		a.RudderValue = RudderValue;
		a.FuelMoveValue = moveFuelValue;
	}

	/// <summary>
	/// Cloche: frecce della tastiera, oppure inclinazione del dispositivo rispetto alla neutra, con la sensibilità scelta:
	/// il lato alto verso il pilota cabra, il lato destro in basso vira a destra.
	/// </summary>
	private void Cloche(Aircraft a)
	{
		if (Master.InputKeyboard)
		{
			float v = (Input.GetKey(KeyCode.DownArrow) ? 1f : 0f) - (Input.GetKey(KeyCode.UpArrow) ? 1f : 0f);
			float h = (Input.GetKey(KeyCode.LeftArrow) ? 1f : 0f) - (Input.GetKey(KeyCode.RightArrow) ? 1f : 0f);
			a.inputVertical = Mathf.MoveTowards(a.inputVertical, v, Time.deltaTime * 2f);
			a.inputHorizontal = Mathf.MoveTowards(a.inputHorizontal, h, Time.deltaTime * 2f);
		}
		else if (Input.acceleration != Vector3.zero)
		{
			Vector3 g = Input.acceleration;
			float escursione = Mathf.Lerp(40f, 15f, Master.Sensitivity);
			a.inputVertical = Mathf.Clamp((Beccheggio(g) - OffsetPitch) / escursione, -1f, 1f);
			a.inputHorizontal = Mathf.Clamp(Mathf.Atan2(g.y, -g.x) * Mathf.Rad2Deg / escursione, -1f, 1f);
		}
	}

	/// <summary>
	/// Sguardo e zoom alla telecamera attiva: esterna, abitacolo o replay.
	/// </summary>
	private void Telecamere()
	{
		Level l = Level.ActiveLevel;
		if (l.CameraGroup == null)
			return;
		if (Master.Replay)
		{
			CameraGroupReplayController gruppo = l.CameraGroup.GetComponent<CameraGroupReplayController>();
			if (gruppo != null)
				gruppo.SetPanAngle(PanAngle);
			Level_Replay replay = l as Level_Replay;
			if (replay != null && replay.GetReplayFramesCount() > 0 && replay.ActiveReplayCamera != null)
				replay.ActiveReplayCamera.SetZoom(Zoom);
		}
		else if (l.CameraView == 1 || l.CameraView == 2)
		{
			CameraCockpitTouch abitacolo = l.InnerCockpitCamera != null ? l.InnerCockpitCamera.GetComponent<CameraCockpitTouch>() : null;
			if (abitacolo != null)
				abitacolo.SetPanAngle(PanAngle);
		}
		else
		{
			CameraSmooth esterna = l.CameraGroup.GetComponent<CameraSmooth>();
			if (esterna != null)
				esterna.SetPanAngle(PanAngle);
		}
	}

	#region Controlli dei pannelli
	/// <summary>
	/// Controlli dei pannelli senza uno script che ne riceva i messaggi: interruttori, avviamenti e maniglie
	/// antincendio dei motori, APU, antighiaccio, ASM, scarico del carburante, autopilota, flap, freni, travaso.
	/// </summary>
	private void LeggiControlli(Aircraft a)
	{
		Dictionary<string, SingleControlManager> registro = Level.ActiveLevel.SingleControls;
		if (registro.Count == 0)
			return;
		for (int i = 0; i < 4; i++)
		{
			Engine m = motore(i);
			if (m == null)
				continue;
			bool acceso = Interruttore(registro, "1_EngineSwitch" + (i + 1), m.EngineSwitch);
			if (acceso != m.EngineSwitch)
				m.EngineSwitch = acceso;
			m.StarterRunnig = Interruttore(registro, "1_EngineStarter" + (i + 1), m.StarterRunnig);
		}
		foreach (SingleControlManager c in registro.Values)
		{
			SingleControlManager_Fire antincendio = c as SingleControlManager_Fire;
			Engine m = antincendio != null ? motore(antincendio.engineIndex) : null;
			float visto;
			if (m == null)
				continue;
			bool premuto = Premuto(c);
			if (controlli.TryGetValue(c, out visto) && (visto > 0f) != premuto)
				m.AntiFire = premuto;
			controlli[c] = premuto ? 1f : 0f;
		}
		isApuOn = Interruttore(registro, "4_APU", isApuOn);
		a.AntiIceOn = Interruttore(registro, "4_AntiICE", a.AntiIceOn);
		a.AsmOn = Interruttore(registro, "4_ASM", a.AsmOn);
		a.defuelLeft = Interruttore(registro, "4_DefuelLeft", a.defuelLeft);
		a.defuelRight = Interruttore(registro, "4_DefuelRight", a.defuelRight);
		for (LevelStep_Autopilot.AutoPilot p = LevelStep_Autopilot.AutoPilot.SPD; p <= LevelStep_Autopilot.AutoPilot.VS; p++)
		{
			bool acceso = AutopilotaAcceso(p);
			if (Interruttore(registro, "3_" + p, acceso) != acceso)
				Autopilota(p, !acceso, autopilota[(int)p]);
		}

		// flap a scatti; freni e travaso si muovono dalla posizione di riposo
		SingleControlManager flap;
		if (registro.TryGetValue("2_Flaps", out flap) && flap != null)
		{
			UISlider cursore = flap.GetComponent<UISlider>();
			float visto;
			if (controlli.TryGetValue(flap, out visto) && visto != cursore.value)
				Flaps = SCATTI_FLAP[Mathf.RoundToInt(cursore.value * 4f)];
			else
			{
				int scatto = 0;
				while (scatto < 4 && flaps > (SCATTI_FLAP[scatto] + SCATTI_FLAP[scatto + 1]) * 0.5f)
					scatto++;
				if (cursore.value != scatto / 4f)
					cursore.value = scatto / 4f;
			}
			controlli[flap] = cursore.value;
		}
		for (int p = 0; p < 6; p++)
		{
			Airbrake = Mathf.Abs(Cursore(registro, p + "_Gear_And_AirBrakeBR", Airbrake));
			Airbrake = Mathf.Abs(Cursore(registro, p + "_SimpleBrakeBR", Airbrake));
		}
		moveFuelValue = Cursore(registro, "4_MoveFuel", moveFuelValue);
	}

	/// <summary>
	/// Controllo a due posizioni: se il giocatore l'ha cambiato vale il controllo, altrimenti il controllo mostra il valore.
	/// </summary>
	private bool Interruttore(Dictionary<string, SingleControlManager> registro, string nome, bool valore)
	{
		SingleControlManager c;
		if (!registro.TryGetValue(nome, out c) || c == null)
			return valore;
		bool letto = Premuto(c);
		float visto;
		if (controlli.TryGetValue(c, out visto) && (visto > 0f) != letto)
			valore = letto;
		else if (letto != valore)
		{
			if (c is SingleControlManager_Switch)
				((SingleControlManager_Switch)c).Checked = valore;
			else if (c is SingleControlManager_Button)
				((SingleControlManager_Button)c).Checked = valore;
			letto = valore;
		}
		controlli[c] = letto ? 1f : 0f;
		return valore;
	}

	private static bool Premuto(SingleControlManager c)
	{
		if (c is SingleControlManager_Switch)
			return ((SingleControlManager_Switch)c).Checked;
		if (c is SingleControlManager_Button)
			return ((SingleControlManager_Button)c).Checked;
		if (c is SingleControlManager_Fire)
			return c.transform.FindChild("pressedStateOn").gameObject.activeSelf || c.transform.FindChild("pressedStateOff").gameObject.activeSelf;
		return false;
	}

	/// <summary>
	/// Cursore che torna a riposo: quando si muove o è tenuto fuori dal riposo vale lo scostamento dal riposo (-1..1);
	/// altrimenti resta il valore (tasti, passi).
	/// </summary>
	private float Cursore(Dictionary<string, SingleControlManager> registro, string nome, float valore)
	{
		SingleControlManager c;
		if (!registro.TryGetValue(nome, out c) || c == null)
			return valore;
		float riposo = 0f;
		float posizione;
		if (c is SingleControlManager_Slider_And_Switch)
		{
			riposo = ((SingleControlManager_Slider_And_Switch)c).ReleasePosition;
			posizione = c.transform.FindChild("Slider").GetComponent<UISlider>().value;
		}
		else if (c is SingleControlManager_Slider)
		{
			if (c is SingleControlManager_SliderAutoReturn)
				riposo = ((SingleControlManager_SliderAutoReturn)c).ReleasePosition;
			posizione = ((SingleControlManager_Slider)c).getNGUISlidePosition();
		}
		else
			return valore;
		float visto;
		if (controlli.TryGetValue(c, out visto) && (visto != posizione || c.gameObject.activeInHierarchy && Mathf.Abs(posizione - riposo) >= 0.01f))
			valore = Mathf.Abs(posizione - riposo) < 0.01f ? 0f : (posizione - riposo) / Mathf.Max(riposo, 1f - riposo);
		controlli[c] = posizione;
		return valore;
	}
	#endregion
}
