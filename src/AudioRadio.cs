/*
 * Plays voice clips, loaded by name from the Resources "Audio" folder, on this object's
 * AudioSource, and keeps at most one pending clip name in SecondaryMessage. Start mutes or unmutes
 * the source from the global radio setting. The add methods start a clip when the source is idle.
 * While enabled, Update plays the pending clip once the current one ends, then disables itself
 * when nothing is left.
 */
using System;
using UnityEngine;

public class AudioRadio : MonoBehaviour
{
	private string[] OkMessages = new string[]
	{
		"ok1",
		"ok2",
		"ok3",
		"ok4"
	};

	[HideInInspector]
	public string SecondaryMessage = string.Empty;

	private void Start()
	{
		if (BackgroundMusicManager.AudioRadioEnabled)
		{
			base.audio.volume = 1f;
		}
		else
		{
			base.audio.volume = 0f;
		}
	}

	private void Update()
	{
		if (!base.audio.isPlaying)
		{
			if (string.IsNullOrEmpty(this.SecondaryMessage))
			{
				base.enabled = false;
			}
			else
			{
				base.audio.clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", this.SecondaryMessage));
				base.audio.Play();
				this.SecondaryMessage = string.Empty;
			}
		}
	}

	public void AddAudioOkMessage()
	{
		if (Master.GameState != eGameState.PLAYING)
		{
			return;
		}
		// A random acknowledgement is simply dropped if a clip is already playing or the game is
		// not in the playing state.
		string message = this.OkMessages[UnityEngine.Random.Range(0, this.OkMessages.Length)];
		if (!base.audio.isPlaying)
		{
			UnityEngine.Debug.Log("Play audio:" + string.Format("Audio/{0}", message));
			base.audio.clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", message));
			base.audio.Play();
			base.enabled = true;
		}
	}

	public void AddAudioMessage(string message)
	{
		if (base.audio.isPlaying)
		{
			// Only one message can wait, so a later call made while playing replaces an earlier
			// pending one.
			this.SecondaryMessage = message;
		}
		else
		{
			UnityEngine.Debug.Log("Play audio:" + string.Format("Audio/{0}", message));
			base.audio.clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", message));
			base.audio.Play();
			base.enabled = true;
		}
	}
}
