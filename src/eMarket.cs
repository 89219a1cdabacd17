/// <summary>
/// Four market values, in order: APPLE 0, MAC 1, GOOGLE 2, AMAZON 3.
/// </summary>
public enum eMarket
{
	APPLE,
	MAC,
	GOOGLE,
	AMAZON
}
