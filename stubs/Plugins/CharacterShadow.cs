// Stands in for the high-detail blob shadow plug-in: it keeps its target and size and draws nothing.
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
	public GameObject target;
	public float Size = 10f;

	// Called by the helper on the shadow camera, around the render the engine does not make here.
	public void OnPreCull() { }

	public void OnPostRender() { }
}
