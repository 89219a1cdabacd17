/*
 * Fades a UIPanel's alpha over timeToFade seconds of real time: out from 1 to 0, or with inverse,
 * in from 0 to 1. When the fade completes, it sends AtEndTargetMessage to AtEndTargetObject once.
 * An inverse panel starts inactive, and with autoStart the fade restarts each time the object is
 * enabled.
 */
using UnityEngine;

public class PanelSimpleFade : MonoBehaviour
{

    private UIPanel panel;
	public bool inverse;
    public float timeToFade = 1;
	public bool autoStart = true;
    private float startTime;

    private bool started;

    public GameObject AtEndTargetObject;
    public string AtEndTargetMessage;
    // Use this for initialization
    void Awake()
    {
        panel = GetComponent<UIPanel>();
        panel.alpha = (inverse ? 0 : 1);
		if (inverse){
			gameObject.SetActive(false);
		}
    }

    void OnEnable(){
        if (autoStart)
            StartFade ();
    }

	void Start(){
		if (autoStart)
			StartFade ();
	}

    public void StartFade()
    {
        panel.alpha = (inverse ? 0 : 1);
        started = true;
        // realtimeSinceStartup keeps the fade running even when Time.timeScale is zero.
        startTime = Time.realtimeSinceStartup;
    }
    // Update is called once per frame
    void Update()
    {
        if (!started)
            return;

        // For example, with timeToFade 2 and 0.5 s elapsed, score is 0.25, giving alpha 0.75 for a
        // fade-out.
        float score = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / timeToFade);
        panel.alpha = (inverse ? score : 1 - score);
        if (score == 1)
        {
            if (AtEndTargetObject != null && !string.IsNullOrEmpty(AtEndTargetMessage))
                AtEndTargetObject.SendMessage(AtEndTargetMessage, SendMessageOptions.DontRequireReceiver);
            started = false;
        }
    }
}
