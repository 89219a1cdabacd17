/*
 * Keeps this object active only when Master.LiteVersion is true, checked once on Awake.
 */
using UnityEngine;

using AssemblyCSharp;

public class LiteControl : MonoBehaviour {

	void Awake()
	{
		gameObject.SetActive(Master.LiteVersion);

	}


}
