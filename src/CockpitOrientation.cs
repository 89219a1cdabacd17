using UnityEngine;

/// <summary>
/// Riporta un pezzo dell'abitacolo (es. la camera interna) all'orientamento che ha nel prefab
/// ogni volta che l'abitacolo viene attivato (Level.SetView).
/// </summary>
public class CockpitOrientation : MonoBehaviour
{
	private Quaternion initialRotation;

	void Awake()
	{
		initialRotation = transform.localRotation;
	}

	public void OnEnable()
	{
		transform.localRotation = initialRotation;
	}
}
