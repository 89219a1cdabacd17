/// <summary>
/// States of background music playback: stopped, playing, muted, and the fades between them.
/// </summary>
public enum BackgroundMusicManagerState
{
	Stopped,
	FadeIn,
	Playing,
	FadeToMute,
	Muted,
	FadeToStop,
	FadeToOtherClip
}
