using UnityEngine;

public class OnlyStandAlone : MonoBehaviour
{
	void Awake()
	{
#if !UNITY_STANDALONE
		Destroy(gameObject);
#endif
	}
}
