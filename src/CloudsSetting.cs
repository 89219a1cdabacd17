using System;

/// <summary>
/// Una fascia di nuvole di un WeatherSet: da CloudsQuantityMin a CloudsQuantityMax nuvole per pezzo
/// di terreno, solo dal livello di qualita' ActiveFromQualityLevel in su (TerrainPart.InitTerrain).
/// </summary>
[Serializable]
public class CloudsSetting
{
	public int ActiveFromQualityLevel;
	public int CloudsQuantityMin;
	public int CloudsQuantityMax;
}
