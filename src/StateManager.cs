using UnityEngine;

/// <summary>
/// Valori di volo dell'aereo attivo, calcolati a ogni frame per strumenti, passi e sfide (metri, m/s, gradi).
/// NavigationManager vi scrive gli stati di navigazione, RNavigator sposta lastAircraftPosition insieme al mondo.
/// Sta sull'oggetto persistente GameGlobal accanto a InputManager.
/// </summary>
public class StateManager : MonoBehaviour
{
	public static StateManager ActiveStateManager;

	public float Speed;
	public float Altitude;
	public float VerticalSpeed;
	public float DeltaSpeed;				// variazione di velocità prevista in 10 secondi
	public Vector3 AircraftPosition;
	public Vector3 lastAircraftPosition;
	public Vector3 AircraftEulerAngles;
	public float distanceFlied;
	public bool IsOverSea;
	public float StructureTension;
	public float GroundStructureTension;
	public NavigationManager.NavigationState MissionNavigationState;
	public NavigationManager.NavigationState CustomNavigationState;
	public NavigationManager.NavigationState CurrentNavigationState;

	private Aircraft aereo;

	void Awake()
	{
		ActiveStateManager = this;
	}

	void Update()
	{
		Aircraft a = Level.ActiveLevel != null ? Level.ActiveLevel.ActiveAircraft : null;
		if (a == null)
			return;
		Vector3 posizione = a.transform.position;
		if (a != aereo)
		{
			aereo = a;
			lastAircraftPosition = posizione;
			Speed = a.Velocita;
			distanceFlied = VerticalSpeed = DeltaSpeed = 0f;
		}

		float dt = Time.deltaTime;
		if (dt > 0f)
		{
			VerticalSpeed = Mathf.Lerp(VerticalSpeed, (posizione.y - lastAircraftPosition.y) / dt, dt * 4f);
			DeltaSpeed = Mathf.Lerp(DeltaSpeed, (a.Velocita - Speed) / dt * 10f, dt * 2f);
			distanceFlied += Vector3.Distance(posizione, lastAircraftPosition);
		}
		lastAircraftPosition = posizione;
		Speed = a.Velocita;
		Altitude = posizione.y;
		AircraftPosition = posizione;
		AircraftEulerAngles = a.transform.eulerAngles;

		// mare: il terreno sotto l'aereo è sotto il livello del mare (altezza del terreno meno 1000, come in TerrainPart)
		TerrainPart parte = RNavigator.ActiveNavigator != null ? RNavigator.ActiveNavigator.GetTerrainPartOver(posizione.x, posizione.z) : null;
		IsOverSea = parte != null && parte.PartTerrain != null && parte.PartTerrain.SampleHeight(posizione) - 1000f < 0f;

		StructureTension = Mathf.Clamp01((a.Stallo ? 0.5f : 0f) + new Vector2(a.effettoRafficaX, a.effettoRafficaY).magnitude / 10f + (a.weatherManager != null ? a.weatherManager.targetRisk : 0f));
		GroundStructureTension = a.Stato == eAereoState.ATERRA ? Mathf.Clamp01(a.Velocita / 60f) : 0f;
	}
}
