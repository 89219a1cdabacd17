using UnityEngine;

/// <summary>
/// Oscura lo schermo per LevelStep_FadeOutFadeIn: dopo timeToStart va al nero in timeToFade,
/// resta nero per timeBlacked, torna visibile in timeToFade, poi chiude lo step e si distrugge.
/// </summary>
public class FadeOutFadeInStepSupport : MonoBehaviour
{
	public float timeToFade = 1;
	public float timeToStart;
	public float timeBlacked;
	public LevelStep_FadeOutFadeIn caller;

	private UITexture fader;
	private float elapsed;

	void Start()
	{
		GameObject gui = Level.ActiveLevel.Gui;
		transform.parent = gui.transform;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		gameObject.layer = gui.layer;

		Texture2D nero = new Texture2D(1, 1);
		nero.SetPixel(0, 0, Color.black);
		nero.Apply();

		fader = gameObject.AddComponent<UITexture>();
		fader.mainTexture = nero;
		// copre lo schermo qualunque sia la scala della UIRoot, sopra tutti i controlli
		fader.width = fader.height = 10000;
		fader.depth = 1000;
		fader.alpha = 0f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed - timeToStart;
		float total = timeToFade * 2f + timeBlacked;

		fader.alpha = Mathf.Clamp01(Mathf.Min(t, total - t) / timeToFade);

		if (t >= total)
		{
			caller.end();
			Destroy(gameObject);
		}
	}
}
