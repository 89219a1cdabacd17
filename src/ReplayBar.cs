/*
 * Scales the bar by replay progress, replayIndex over ReplayFrameCount, except on network clients;
 * the bar starts at zero scale.
 */
using UnityEngine;

public class ReplayBar : MonoBehaviour
{
	void Start ()
    {
        transform.localScale = new Vector3(0, 0, 0);
	}

	void Update () 
    {
        if (!Network.isClient)
        {
            float replayPerc = (float)((Level_Replay)Level.ActiveLevel).replayIndex / (float)((Level_Replay)Level.ActiveLevel).ReplayFrameCount;
            transform.localScale = new Vector3(1, replayPerc, 1);
            // At 25% progress the bar sits at x -0.375.
            transform.localPosition = new Vector3(-((1 - replayPerc) / 2), 0, 0);
        }
	}
}
