using UnityEngine;

public class OnlyStandAlone : MonoBehaviour
{
	void Awake()
	{
		Destroy(gameObject);
	}
}
