using System;

/// <summary>
/// Angolo zenitale del sole in gradi in un luogo: sotto 80 e' giorno, da 80 a 100 alba o tramonto,
/// oltre e' notte. Declinazione ed equazione del tempo dalle serie della frazione d'anno.
/// </summary>
public static class SolarZenith
{
	public static float ComputeSolarZenith(float latitude, float longitude)
	{
		return ComputeSolarZenith(latitude, longitude, DateTime.UtcNow);
	}

	public static float ComputeSolarZenith(float latitude, float longitude, DateTime utc)
	{
		const double Rad = Math.PI / 180.0;

		// frazione d'anno in radianti
		double g = 2.0 * Math.PI / 365.0 * (utc.DayOfYear - 1 + (utc.TimeOfDay.TotalHours - 12.0) / 24.0);

		// equazione del tempo in minuti e declinazione in radianti
		double eqTime = 229.18 * (0.000075 + 0.001868 * Math.Cos(g) - 0.032077 * Math.Sin(g) - 0.014615 * Math.Cos(2 * g) - 0.040849 * Math.Sin(2 * g));
		double decl = 0.006918 - 0.399912 * Math.Cos(g) + 0.070257 * Math.Sin(g) - 0.006758 * Math.Cos(2 * g) + 0.000907 * Math.Sin(2 * g) - 0.002697 * Math.Cos(3 * g) + 0.00148 * Math.Sin(3 * g);

		// tempo solare vero (minuti) e angolo orario: 0 a mezzogiorno solare
		double solarTime = utc.TimeOfDay.TotalMinutes + eqTime + 4.0 * longitude;
		double hourAngle = (solarTime / 4.0 - 180.0) * Rad;

		double lat = latitude * Rad;
		double cosZenith = Math.Sin(lat) * Math.Sin(decl) + Math.Cos(lat) * Math.Cos(decl) * Math.Cos(hourAngle);
		return (float)(Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosZenith))) / Rad);
	}
}
