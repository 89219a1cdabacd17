using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base degli aerei: comandi, forze di volo sul Rigidbody (spinta, portanza, resistenza, vento, freni, inversori),
/// stato (in volo, a terra, fermo in un aeroporto, esploso), carrello, flap, motori, carburante e replay.
/// Le sottoclassi animano superfici, spoiler, inversori e carrello.
/// </summary>
public class Aircraft : ReplayObject
{
	private const float RESISTENZA = 9.5e-7f;		// resistenza per unità di CoefficienteAerodinamica e velocità al quadrato
	private const float FRENATA = 4f;				// m/s² dei freni delle ruote al massimo
	private const float ATTRITO = 0.3f;				// m/s² di rotolamento
	private const float VEL_BECCHEGGIO = 0.35f;		// rad/s a cloche tutta tirata
	private const float VEL_ROLLIO = 0.9f;
	private const float VEL_IMBARDATA = 0.1f;
	private const float VEL_STERZO = 0.35f;			// rad/s del ruotino a terra
	private const float ASSETTO_DECOLLO = 8f;		// gradi a cui sale il muso oltre la velocità di rotazione a piena potenza
	private const float DISCESA_DANNO = 3f;			// m/s di discesa al contatto oltre cui la ruota si danneggia
	private const float DISCESA_ROTTURA = 6f;		// oltre cui si rompe

	#region Modello
	public GameObject goModel;
	public GameObject goModelDestroyed;
	public GameObject crashLookTarget;
	public GameObject goAileronLeft;
	public GameObject goAileronRight;
	public GameObject goRudder;
	public GameObject goRudderV;
	public GameObject goRudderVb;
	public GameObject goWheelMeshFront;
	public GameObject[] goSpoilersx;
	public GameObject[] goSpoilersy;
	public GameObject[] goSpoilersym;
	public GameObject[] goLandingMeshesOn;
	public GameObject goAudioFlap_Start;
	public GameObject goAudioFlap_Loop;
	public GameObject goAudioFlap_End;
	public GameObject goAudioExplosion;
	public Transform[] InversorsPositive;
	public Transform[] InversorsNegative;
	public Wheel wheelFront;
	public Wheel wheelLeft;
	public Wheel wheelRight;
	public Wheel wheelBack;
	public bool LandingGearVisible = true;
	protected Vector3 wheelFrontPosition;
	protected Vector3 wheelBackPosition;
	#endregion

	#region Sistemi
	public EnginesManager goEngineManager;
	public FuelManager fuelManager;
	public WeatherManager weatherManager;
	public DamagesManager damageManager;
	public AircraftAutopilot AutoPilot;
	public ReplayCameraDynamicTarget replayCameraDynamicTarget;
	#endregion

	#region Comandi
	public float AsseH;					// rollio, positivo a sinistra
	public float AsseV;					// beccheggio, positivo a cabrare
	public float inputVertical;			// cloche del giocatore
	public float inputHorizontal;
	public float RudderValue;
	public float AirBrake;
	public float inversori;
	public float FuelMoveValue;
	public bool defuelLeft;
	public bool defuelRight;
	public bool ControlsDisabled;
	public bool OptionA;
	public bool OptionB;
	public float OptionAState;
	public float OptionBState;
	public float GearBrake;
	#endregion

	#region Flap e aerodinamica
	public float Flaps;
	public bool flapsIsMoving;
	protected int currenFlapsPositionIndex;
	protected int targetFlapsPositionIndex;
	protected string lastFlapsAnimationName;
	protected float aileronLeftAngle;
	protected float aileronRightAngle;
	protected float[] inversorLerpingState;
	public float StallSpeed = 70f;
	public float StableFlight = 130f;
	public float CoefficienteAerodinamica = 100f;
	public float CoefficientePortanzaFlap;
	public bool AileronRudder;
	public float PotenzaInversori = 0.6f;
	public bool ExponentialThrottle;
	public float FattorePotenzaFreni = 1f;
	public float SpintaMassima = 5f;		// m/s² a piena potenza col peso di riferimento (mezzo pieno)
	public float MassaVuoto = 150000f;		// kg senza carburante
	public float TempoCarrello = 6f;
	public float CameraDistance = 40f;
	public float CameraHeight = 8f;
	public bool[] ControlPanelPersonalizzati = new bool[6];
	#endregion

	#region Vento
	public Vector3 wind;
	public float rafficaDuration;
	public float rafficaStrength;
	public float effettoRafficaX;
	public float effettoRafficaY;
	private Vector3 raffica;
	private Vector3 rafficaTarget;
	private float prossimaRaffica;
	#endregion

	#region Stato
	public string AtterratoIn = string.Empty;
	public string CollisionDescription = string.Empty;
	public float EsplosoTime;
	public bool Stallo;
	public Dictionary<int, Collider> AircraftOverList;
	public Collider AircraftOver;
	private eGearState statoCarrello = eGearState.DOWN;
	private float inizioCarrello;
	private float ultimoContatto = -10f;
	private float inizio;
	private float ultimaDiscesa;
	private string ultimaSuperficie = string.Empty;
	private float potenzaMotori;
	private float velocitaPrecedente;
	private bool asmOn = true;
	private bool antiIceOn;
	private bool ghiacciato;
	#endregion

	public eAereoState Stato { get; set; }

	/// <summary>
	/// Velocità in m/s; impostarla lancia l'aereo in avanti a quella velocità.
	/// </summary>
	public float Velocita
	{
		get { return rigidbody.velocity.magnitude; }
		set { rigidbody.velocity = transform.forward * value; }
	}

	public Vector3 Velocity
	{
		get { return rigidbody.velocity; }
	}

	public bool Vertical
	{
		get { return Mathf.Abs(transform.forward.y) > 0.85f; }
	}

	/// <summary>
	/// Impostare TOUP, TODOWN o UNLOCK avvia il ciclo del carrello, che finisce dopo TempoCarrello.
	/// </summary>
	public eGearState LandingGearState
	{
		get { return statoCarrello; }
		set
		{
			statoCarrello = value;
			inizioCarrello = Time.time;
			if (value == eGearState.UP)
				HideLandingGears();
			else if (value != eGearState.TOUP)
				ShowLandingGears();
		}
	}

	/// <summary>
	/// Sistema di stabilità: riaccenderlo quando è guasto è un tentativo di riparazione.
	/// </summary>
	public bool AsmOn
	{
		get { return asmOn; }
		set
		{
			if (value && !asmOn && damageManager.asm.isCurrentyDamaged && damageManager.asm.RepairWillSuccess())
				damageManager.asm.isCurrentyDamaged = false;
			asmOn = value;
		}
	}

	public bool AntiIceOn
	{
		get { return antiIceOn; }
		set
		{
			antiIceOn = value;
			updateIceCondition();
		}
	}

	#region Unity Methods
	protected virtual void Awake()
	{
		inizio = Time.time;
		currenFlapsPositionIndex = -1;
		inversorLerpingState = new float[4];
		damageManager = new DamagesManager();
		AutoPilot = new AircraftAutopilot();
		AircraftOverList = new Dictionary<int, Collider>();
		replayCameraDynamicTarget = new ReplayCameraDynamicTarget();
		replayCameraDynamicTarget.target = transform;
		if (goEngineManager == null)
			goEngineManager = GetComponentInChildren<EnginesManager>();
		if (fuelManager == null)
			fuelManager = GetComponentInChildren<FuelManager>();
		if (weatherManager == null)
			weatherManager = GetComponentInChildren<WeatherManager>();
		if (crashLookTarget == null)
			crashLookTarget = gameObject;
		if (wheelFront != null)
			wheelFrontPosition = wheelFront.transform.localPosition;
		if (wheelBack != null)
			wheelBackPosition = wheelBack.transform.localPosition;
	}

	/// <summary>
	/// Il livello può girare l'aereo dopo avergli dato la velocità: parte dove punta il muso.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		rigidbody.velocity = transform.forward * Velocita;
	}

	protected virtual void FixedUpdate()
	{
		float dt = Time.deltaTime;
		rigidbody.isKinematic = Master.Replay;
		replayCameraDynamicTarget.velocity = Velocity;

		if (Master.Replay)
		{
			Rumore(goEngineManager.getReplayNoiseData());
		}
		else if (Stato == eAereoState.ESPLOSO)
		{
			// il relitto si ferma dove è caduto
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, dt * 2f);
			rigidbody.angularVelocity = Vector3.zero;
		}
		else
		{
			Vola(dt);
			AggiornaStato();
			if ((statoCarrello == eGearState.TOUP || statoCarrello == eGearState.TODOWN || statoCarrello == eGearState.UNLOCK) && Time.time - inizioCarrello > TempoCarrello)
				LandingGearState = statoCarrello == eGearState.TOUP ? eGearState.UP : eGearState.DOWN;
		}

		SetTail();
		SetAirbrake();
		RenderInversor();
		flapsIsMoving = currenFlapsPositionIndex != targetFlapsPositionIndex || (lastFlapsAnimationName != null && goModel.animation.IsPlaying(lastFlapsAnimationName));
	}
	#endregion

	#region Volo
	private void Vola(float dt)
	{
		float freno = Comandi(dt);
		EnginesManager.EnginePowerResult risultato = goEngineManager.getPowerFactor();
		potenzaMotori = risultato.powerFactor;
		fuelManager.Consume(risultato);
		fuelManager.FuelMove(FuelMoveValue);
		fuelManager.Defuel(defuelLeft, defuelRight);
		Rumore(risultato.noiseData);
		Raffiche(dt);

		bool aTerra = Time.time - ultimoContatto < 0.1f;
		GearBrake = aTerra && !damageManager.brake.isCurrentyDamaged ? freno * FattorePotenzaFreni : 0f;
		Vector3 g = rigidbody.useGravity ? Physics.gravity : Vector3.zero;
		Vector3 avanti = transform.forward;
		Vector3 destra = transform.right;
		Vector3 aria = rigidbody.velocity - wind - raffica;
		float u = Vector3.Dot(aria, avanti);
		Vector3 laterale = aria - avanti * u;

		// più carburante e carico, meno accelerazione e più velocità di stallo
		float massa = MassaVuoto + fuelManager.FuelMaxWeight * fuelManager.getTankRatio() + fuelManager.extraMass;
		float fattoreMassa = (MassaVuoto + fuelManager.FuelMaxWeight * 0.5f) / massa;
		float stallo = StallSpeed / Mathf.Sqrt(fattoreMassa) * (ghiacciato ? 1.3f : 1f);
		float portanza = Mathf.Clamp01(u * u / (stallo * stallo) * (1f + CoefficientePortanzaFlap));
		if ((Stato == eAereoState.ATERRA || Stato == eAereoState.ATTERRATOBASE || Stato == eAereoState.ATTERRATOHANGAR) && AsseV <= 0f && risultato.powerFactor * (1f - inversori) <= 0.5f)
			portanza *= 0.5f;		// atterrato, senza potenza di decollo né cloche tirata, l'aereo non si rialza
		Stallo = !aTerra && u < stallo && Time.time - inizio > 1f;

		// ogni motore spinge in avanti, o indietro quanto sono aperti i suoi inversori
		float spinta = 0f;
		for (int i = 0; i < goEngineManager.engines.Length; i++)
			spinta += goEngineManager[i].getResultPower() * (1f - 2f * inversorLerpingState[i]);
		spinta *= SpintaMassima * fattoreMassa / goEngineManager.engines.Length;
		float resistenza = CoefficienteAerodinamica * RESISTENZA * (1f + AirBrake * 2f + (LandingGearVisible ? 0.3f : 0f)) * (ghiacciato ? 1.3f : 1f) * fattoreMassa;

		// la portanza regge la parte del peso che non tira lungo il muso e allinea la velocità al muso; a terra il peso lo reggono le ruote
		Vector3 accelerazione = avanti * (spinta - resistenza * u * Mathf.Abs(u)) - (g - avanti * Vector3.Dot(g, avanti)) * (aTerra ? 1f : portanza);
		Vector3 cambio = -laterale * Mathf.Clamp01((0.1f + portanza * 2f) * dt);

		float autorita = Mathf.Clamp01(u / (stallo * 0.7f));
		float beccheggio = -AsseV * VEL_BECCHEGGIO * autorita;
		float imbardata = (RudderValue * VEL_IMBARDATA - risultato.powerBalance * 0.03f) * autorita;
		float rollio = AsseH * VEL_ROLLIO * autorita + effettoRafficaX * 0.01f;
		float virata;
		if (damageManager.rudder.isCurrentyDamaged)
			imbardata += damageManager.rudder.damageAmount * 0.05f;

		if (aTerra)
		{
			// le ruote: niente scivolata né discesa, rotolamento, freni e terreno
			float uTerra = Vector3.Dot(rigidbody.velocity, avanti);
			float frenata = ATTRITO + GearBrake * FRENATA * (AsmOn && !damageManager.asm.isCurrentyDamaged ? 1f : 0.6f) + TerrenoFreno() * 3f;
			cambio = -destra * Vector3.Dot(rigidbody.velocity, destra) * Mathf.Clamp01(5f * dt);
			cambio -= avanti * Mathf.Sign(uTerra) * Mathf.Min(Mathf.Abs(uTerra), frenata * dt);
			if (rigidbody.velocity.y < 0f)
				cambio.y -= rigidbody.velocity.y;

			// il muso sale col comando o, a piena potenza oltre la rotazione, fino all'assetto di decollo; altrimenti torna giù
			float assetto = Mathf.Asin(Mathf.Clamp(avanti.y, -1f, 1f)) * Mathf.Rad2Deg;
			if (AsseV > 0f && portanza > 0.6f)
				beccheggio = -AsseV * VEL_BECCHEGGIO * portanza;
			else
				beccheggio = (assetto - (portanza >= 1f && risultato.powerFactor * (1f - inversori) > 0.5f ? ASSETTO_DECOLLO : 0f)) * Mathf.Deg2Rad * 2f;
			rollio = -destra.y * 2f;
			imbardata = 0f;
			virata = (RudderValue - AsseH) * VEL_STERZO * Mathf.Clamp01(Mathf.Abs(uTerra) / 5f) * Mathf.Sign(uTerra);
		}
		else
		{
			// virata coordinata dall'inclinazione; carburante sbilanciato e sistema di stabilità spento fanno rollare
			ultimaDiscesa = -rigidbody.velocity.y;
			virata = -g.magnitude * destra.y / Mathf.Max(u, 20f) * portanza;
			rollio -= (fuelManager.rightQuantity - fuelManager.leftQuantity) / (fuelManager.FuelCapacity * 0.5f) * 0.1f;
			if (!AsmOn || damageManager.asm.isCurrentyDamaged)
			{
				rollio += Mathf.Sin(Time.time * 0.9f) * 0.12f;
				beccheggio += Mathf.Sin(Time.time * 0.6f) * 0.04f;
			}
			if (weatherManager != null && weatherManager.targetRisk > 0f)
				rigidbody.AddForce(Vector3.down * weatherManager.downForce * weatherManager.targetRisk * Random.value);
		}

		Vector3 rotazione = transform.TransformDirection(new Vector3(beccheggio, imbardata, rollio)) + Vector3.up * virata;
		if (!aTerra && aria.sqrMagnitude > 1f)
			rotazione += Vector3.Cross(avanti, aria.normalized) * (1f - portanza) * 1.5f;		// in stallo il muso cade verso il vento relativo
		rigidbody.angularVelocity = Vector3.Lerp(rigidbody.angularVelocity, rotazione, Mathf.Clamp01(dt * 4f));
		rigidbody.AddForce(accelerazione, ForceMode.Acceleration);
		rigidbody.AddForce(cambio, ForceMode.VelocityChange);
	}

	/// <summary>
	/// Cloche del giocatore o dell'autopilota, guasti ai comandi. Torna il freno chiesto.
	/// </summary>
	private float Comandi(float dt)
	{
		AsseV = ControlsDisabled ? 0f : inputVertical;
		AsseH = ControlsDisabled ? 0f : inputHorizontal;
		float u = Velocita;
		if (AutoPilot.altOn || AutoPilot.vsOn)
		{
			float salita = AutoPilot.vsTarget;
			if (AutoPilot.altOn)
			{
				float verso = Mathf.Clamp((AutoPilot.altTarget - transform.position.y) * 0.1f, -10f, 10f);
				salita = AutoPilot.vsOn ? Mathf.Sign(verso) * Mathf.Min(Mathf.Abs(salita), Mathf.Abs(verso)) : verso;
			}
			float assetto = Mathf.Asin(Mathf.Clamp(salita / Mathf.Max(u, 1f), -0.5f, 0.5f));
			AsseV = Mathf.Clamp((assetto - Mathf.Asin(Mathf.Clamp(transform.forward.y, -1f, 1f))) * 5f, -1f, 1f);
		}
		if (AutoPilot.hdgOn)
		{
			float inclinazione = Mathf.Clamp(Mathf.DeltaAngle(transform.eulerAngles.y, AutoPilot.hdgTarget) * 1.5f, -25f, 25f);
			AsseH = Mathf.Clamp((-Mathf.Asin(Mathf.Clamp(transform.right.y, -1f, 1f)) * Mathf.Rad2Deg - inclinazione) * 0.05f, -1f, 1f);
		}
		if (AutoPilot.spdOn && InputManager.ActiveInputManager != null)
			InputManager.ActiveInputManager.Potenza = Mathf.Clamp01(InputManager.ActiveInputManager.Potenza + ((AutoPilot.spdTarget - u) * 0.01f - (u - velocitaPrecedente) / dt * 0.05f) * dt);
		velocitaPrecedente = u;
		if (damageManager.turn.isCurrentyDamaged)
			AsseH = Mathf.Max(AsseH, 0f);

		float freno = AirBrake;
		if (damageManager.airBrake.isCurrentyDamaged)
			AirBrake = 0f;
		return freno;
	}

	/// <summary>
	/// Raffiche di vento: ogni rafficaDuration secondi circa una nuova raffica fino a rafficaStrength m/s.
	/// </summary>
	private void Raffiche(float dt)
	{
		if (Time.time > prossimaRaffica)
		{
			rafficaTarget = Random.insideUnitSphere * rafficaStrength;
			prossimaRaffica = Time.time + rafficaDuration * Random.Range(0.5f, 1.5f);
		}
		raffica = Vector3.Lerp(raffica, rafficaTarget, dt);
		effettoRafficaX = Vector3.Dot(raffica, transform.right);
		effettoRafficaY = Vector3.Dot(raffica, transform.up);
	}

	private float TerrenoFreno()
	{
		float freno = 0f;
		foreach (Wheel ruota in new Wheel[] { wheelFront, wheelLeft, wheelRight, wheelBack })
			if (ruota != null)
				freno = Mathf.Max(freno, ruota.terrianBrake);
		return freno;
	}

	private void Rumore(Engine.EngineNoiseData rumore)
	{
		AudioSource suono = audio;
		if (suono == null)
			return;
		suono.volume = rumore.volume;
		suono.pitch = rumore.pitch;
		suono.pan = rumore.pan;
	}

	/// <summary>
	/// In volo coi freni aerodinamici aperti si è in atterraggio; a terra: decollo, fermo in un aeroporto, di nuovo in movimento.
	/// </summary>
	private void AggiornaStato()
	{
		if (Stato == eAereoState.INVOLO && AirBrake > 0.05f)
			Stato = eAereoState.ATTERRAGGIO;
		else if (Stato == eAereoState.ATTERRAGGIO && AirBrake <= 0.05f)
			Stato = eAereoState.INVOLO;
		else if (Stato != eAereoState.INVOLO && Stato != eAereoState.ATTERRAGGIO)
		{
			if (Time.time - ultimoContatto > 0.5f)
				UpdateDecollo();
			else if (Stato == eAereoState.ATERRA && Velocita < 0.5f && AircraftOverList.Count > 0)
			{
				bool hangar = ultimaSuperficie == "stradahangar";
				foreach (Collider zona in AircraftOverList.Values)
					hangar |= zona.name.Contains("hangar");
				Stato = hangar ? eAereoState.ATTERRATOHANGAR : eAereoState.ATTERRATOBASE;
				AtterratoIn = IdentZona();
			}
			else if ((Stato == eAereoState.ATTERRATOBASE || Stato == eAereoState.ATTERRATOHANGAR) && Velocita > 1f)
				Stato = eAereoState.ATERRA;
		}
	}

	/// <summary>
	/// Ident dell'aeroporto della zona sotto l'aereo: l'oggetto dell'aeroporto (quello con AntiZFighting) ha per nome l'ident.
	/// </summary>
	private string IdentZona()
	{
		Collider zona = AircraftOver;
		foreach (Collider c in AircraftOverList.Values)
			if (zona == null)
				zona = c;
		AntiZFighting aeroporto = zona != null ? zona.GetComponentInParent<AntiZFighting>() : null;
		return aeroporto != null ? aeroporto.name : string.Empty;
	}
	#endregion

	#region Eventi
	public void SetPosition(Vector3 position)
	{
		transform.position = position;
		if (StateManager.ActiveStateManager != null)
			StateManager.ActiveStateManager.lastAircraftPosition = position;
	}

	/// <summary>
	/// Contatto di una ruota col suolo, a ogni frame: toccata, atterraggio duro, fondo, ruota sgonfia, slittamento.
	/// </summary>
	public void Atterraggio(Collider ground, Wheel wheel, WheelHit hit)
	{
		if (Stato == eAereoState.ESPLOSO || Master.Replay)
			return;
		ultimoContatto = Time.time;
		ultimaSuperficie = ground.name;
		float velocita = Velocita;
		bool pista = ultimaSuperficie == "runway" || ultimaSuperficie == "stradahangar" || ultimaSuperficie == "street" || ultimaSuperficie == "stradaext";
		bool inVolo = Stato == eAereoState.INVOLO || Stato == eAereoState.ATTERRAGGIO;

		if ((wheel.touchCount == 0 || inVolo) && velocita > StallSpeed * 0.5f)
		{
			if (ultimaDiscesa > DISCESA_ROTTURA && wheel.collider.enabled)
				wheel.Broke();
			else if (ultimaDiscesa > DISCESA_DANNO)
				wheel.addBrokenFactor((ultimaDiscesa - DISCESA_DANNO) * 20f);
			if (pista)
				wheel.Skid(velocita * 0.1f);
		}
		wheel.touchCount++;
		if (inVolo)
		{
			Stato = eAereoState.ATERRA;
			AtterratoIn = IdentZona();
		}
		if (velocita > 2f)
		{
			if (!pista)
			{
				wheel.OnTerrain(velocita);
				wheel.terrianBrake = 1f;
			}
			if (damageManager.wheelDeflated.isCurrentyDamaged)
				wheel.Deflate(velocita * 0.1f);
			if (GearBrake > 0.5f && (!AsmOn || damageManager.asm.isCurrentyDamaged))
				wheel.Skid(velocita * 0.1f);
		}
		if (wheel.healt <= 0f && wheel.collider.enabled)
			wheel.Broke();
	}

	public void Collisione(string objectName)
	{
		if (Stato == eAereoState.ESPLOSO)
			return;
		Stato = eAereoState.ESPLOSO;
		EsplosoTime = Time.time;
		CollisionDescription = Localization.Get(objectName);
		HideLandingGears();
		goModel.SetActive(false);
		goModelDestroyed.SetActive(true);
		if (goAudioExplosion != null)
			goAudioExplosion.audio.Play();
		if (audio != null)
			audio.Stop();
	}

	/// <summary>
	/// Tentativo di sbloccare il carrello guasto: a carrello giù passa per UNLOCK e, se riesce, la ruota torna.
	/// </summary>
	public void TryRepairGear(DamagesManager.GearInvolved gearInvolved)
	{
		Damage gear = damageManager.gear;
		if (!gear.isCurrentyDamaged || damageManager.gearInvolved != gearInvolved || statoCarrello != eGearState.DOWN)
			return;
		if (gear.RepairWillSuccess())
			gear.isCurrentyDamaged = false;
		LandingGearState = eGearState.UNLOCK;
	}

	public void updateIceCondition()
	{
		ghiacciato = damageManager.IceCondition && !antiIceOn;
	}

	public bool isControlPanelCustomized(int panelIndex)
	{
		return ControlPanelPersonalizzati != null && panelIndex < ControlPanelPersonalizzati.Length && ControlPanelPersonalizzati[panelIndex];
	}
	#endregion

	#region Virtuali delle sottoclassi
	/// <summary>
	/// Allinea il modello animato dell'abitacolo a quello esterno; il modello base non ha animazioni nell'abitacolo.
	/// </summary>
	public virtual void alignCockpitAnimation(GameObject animatedModel)
	{
	}

	public virtual bool canUseInversor()
	{
		return Stato == eAereoState.ATERRA && !damageManager.inversor.isCurrentyDamaged;
	}

	/// <summary>
	/// Flap in gradi, scatti 0/10/15/25/40: più flap, meno velocità di stallo, più portanza e resistenza.
	/// </summary>
	public virtual void SetFlaps(float degrees)
	{
		Flaps = degrees;
		targetFlapsPositionIndex = degrees < 5f ? 0 : (degrees < 12.5f ? 1 : (degrees < 20f ? 2 : (degrees < 32.5f ? 3 : 4)));
		StallSpeed = 72f - targetFlapsPositionIndex * 3f;
		CoefficienteAerodinamica = 100f + targetFlapsPositionIndex * 10f;
		CoefficientePortanzaFlap = targetFlapsPositionIndex * 0.05f;
	}

	/// <summary>
	/// Le ruote hanno lasciato il suolo: è un decollo se si va oltre la velocità di rotazione.
	/// </summary>
	protected virtual void UpdateDecollo()
	{
		if (Velocita > StallSpeed * 0.8f)
			Stato = eAereoState.INVOLO;
	}

	protected virtual void SetTail()
	{
		aileronLeftAngle = -AsseH * 30f;
		aileronRightAngle = AsseH * 30f;
	}

	protected virtual void SetAirbrake()
	{
	}

	/// <summary>
	/// Apre gli inversori dei motori accesi; se ci sono, ruota le loro parti.
	/// </summary>
	protected virtual void RenderInversor()
	{
		for (int i = 0; i < goEngineManager.engines.Length; i++)
		{
			float target = goEngineManager[i].CurrentEngineState == Engine.EngineState.Started ? inversori : 0f;
			inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], target, Time.deltaTime);
			if (Mathf.Abs(target - inversorLerpingState[i]) < 0.01f)
				inversorLerpingState[i] = target;
			if (InversorsPositive != null && i < InversorsPositive.Length)
				InversorsPositive[i].localEulerAngles = Vector3.right * 40f * inversorLerpingState[i];
			if (InversorsNegative != null && i < InversorsNegative.Length)
				InversorsNegative[i].localEulerAngles = -Vector3.right * 40f * inversorLerpingState[i];
		}
	}

	public virtual void HideLandingGears()
	{
		LandingGearVisible = false;
	}

	public virtual void ShowLandingGears()
	{
		LandingGearVisible = true;
	}

	public virtual void ReplayPauseChanged(bool paused)
	{
		if (audio == null)
			return;
		if (paused)
			audio.Pause();
		else
			audio.Play();
	}
	#endregion

	#region Replay
	public override ObjectFrame RecordReplayFrame()
	{
		ObjectFrame baseFrame = base.RecordReplayFrame();
		ObjectFrameAircraft frame = new ObjectFrameAircraft();
		frame.Position = baseFrame.Position;
		frame.EulerAngles = baseFrame.EulerAngles;
		frame.Events = baseFrame.Events;
		frame.StatoAereo = Stato;
		frame.AsseH = AsseH;
		frame.AsseV = AsseV;
		frame.Potenza = potenzaMotori;
		frame.Airbrake = AirBrake;
		if (Level.ActiveLevel.CameraGroup != null)
		{
			frame.CameraGroupPosition = Level.ActiveLevel.CameraGroup.transform.position;
			frame.CameraGroupEulerAngles = Level.ActiveLevel.CameraGroup.transform.eulerAngles;
		}
		frame.GearState = LandingGearState;
		frame.Flaps = Flaps;
		frame.inversori = inversori;
		frame.rudder = RudderValue;
		frame.brokenRudder = damageManager.rudder.isCurrentyDamaged;
		frame.Velocity = Velocity;
		frame.GearBroken = damageManager.gear.isCurrentyDamaged;
		frame.OptionA = OptionA;
		frame.OptionB = OptionB;
		frame.OptionAState = OptionAState;
		frame.OptionBState = OptionBState;
		frame.defuelLeft = defuelLeft;
		frame.defuelRight = defuelRight;
		return frame;
	}

	public override void SetReplayFrame(ObjectFrame Frame)
	{
		base.SetReplayFrame(Frame);
		ApplicaFrame((ObjectFrameAircraft)Frame);
		// le onde del mare scorrono anche nel replay, un fotogramma ogni 1/30 s
		RNavigator.ActiveNavigator.Ocean.GetComponent<CyvavanWaterMove>().ReplayUpdate(((ObjectFrameAircraft)Frame).Velocity, 1f / 30f);
	}

	public override void InitReplay(ObjectFrame Frame)
	{
		base.InitReplay(Frame);
		rigidbody.isKinematic = true;
		ApplicaFrame((ObjectFrameAircraft)Frame);
		LandingGearState = ((ObjectFrameAircraft)Frame).GearState;
	}

	private void ApplicaFrame(ObjectFrameAircraft frame)
	{
		Stato = frame.StatoAereo;
		goModel.SetActive(Stato != eAereoState.ESPLOSO);
		goModelDestroyed.SetActive(Stato == eAereoState.ESPLOSO);
		AsseH = frame.AsseH;
		AsseV = frame.AsseV;
		potenzaMotori = frame.Potenza;
		AirBrake = frame.Airbrake;
		inversori = frame.inversori;
		RudderValue = frame.rudder;
		damageManager.rudder.isCurrentyDamaged = frame.brokenRudder;
		rigidbody.velocity = frame.Velocity;
		OptionA = frame.OptionA;
		OptionB = frame.OptionB;
		OptionAState = frame.OptionAState;
		OptionBState = frame.OptionBState;
		defuelLeft = frame.defuelLeft;
		defuelRight = frame.defuelRight;
		fuelManager.leftDefuel.DefuelReplay(defuelLeft);
		fuelManager.rightDefuel.DefuelReplay(defuelRight);
		if (frame.Flaps != Flaps)
			SetFlaps(frame.Flaps);
		if (frame.GearBroken != damageManager.gear.isCurrentyDamaged || frame.GearState != statoCarrello)
		{
			damageManager.gear.isCurrentyDamaged = frame.GearBroken;
			LandingGearState = frame.GearState;
		}
	}
	#endregion
}
