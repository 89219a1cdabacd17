/// <summary>
/// Four game states, valued in order: INTRO 0, PLAYING 1, WIN 2, GAMEOVER 3.
/// </summary>
public enum eGameState
{
	INTRO,
	PLAYING,
	WIN,
	GAMEOVER
}
