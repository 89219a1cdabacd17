/*
 * Keeps a 3 by 3 grid of terrain parts loaded around the aircraft so it always flies near the
 * scene origin. FixedUpdate turns the aircraft's scene position into a pixel of a 16384-pixel-wide
 * Mercator world map; when the aircraft passes the central part by 500 units, the far row or
 * column moves to the opposite side and reloads, while aircraft, camera, waypoints and Airs move
 * back by one part. LoadWorld must run before LoadTerrains: it picks a 512-pixel window of four
 * 256-pixel data tiles, fills the World and Cities textures and the airport list, and fixes the
 * part size that every later shift uses. Near the window edge the window is rebuilt around the
 * current coordinates, and at the highest or lowest tile row the code switches to a polar mode
 * that measures latitude and longitude as distance and bearing from a pole point in the scene.
 * Every shift is queued as a named replay event, and SetReplayFrame replays those names instead of
 * reading the aircraft position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

/// <summary>
/// Only one navigator is in use at a time: every call to Initialize stores the caller in
/// ActiveNavigator, while the one-time setup runs only once per instance.
/// </summary>
public class RNavigator : ReplayObject 
{

	/// <summary>
	/// Initialize copies the alpha channel of this texture's first 65 by 65 pixels into Noise, so
	/// the texture must be readable from script.
	/// </summary>
	public Texture2D ext;
	
	/// <summary>
	/// Initialize puts the nine parts into terrainPart row by row: Terrain1 to Terrain3 form row 0,
	/// the row with the largest z, and Terrain7 to Terrain9 form row 2. Shifts reorder only the
	/// array, so after the first shift these fields no longer tell where a part sits.
	/// </summary>
	public TerrainPart Terrain1;
	public TerrainPart Terrain2;
	public TerrainPart Terrain3;	
	public TerrainPart Terrain4;
	public TerrainPart Terrain5;
	public TerrainPart Terrain6;
	public TerrainPart Terrain7;
	public TerrainPart Terrain8;
	public TerrainPart Terrain9;
	
	/// <summary>
	/// LoadWorld gives this object's renderer the active weather set's ocean material and binds
	/// OceanMap to its _WaterMap texture.
	/// </summary>
	public Transform Ocean;
	
	/// <summary>
	/// LoadTerrains shows, hides and raises these layers from the active weather set's cloud
	/// intensity and height.
	/// </summary>
	public Transform CloudsLayer1Transform;
	public Transform CloudsLayer2Transform;
	
	/// <summary>
	/// Holds 65 * 65 alpha values in row-major order; the value for pixel (x, y) is at index x + y
	/// * 65.
	/// </summary>
	[HideInInspector]public float[] Noise; 
	/// <summary>
	/// A 48 by 48 texture made of 3 by 3 blocks of 16 pixels, one block per terrain part. Grid row
	/// 0 goes into the top band (y 32 to 47), because texture rows count upward.
	/// </summary>
	[HideInInspector]public Texture2D OceanMap;
	
	/// <summary>
	/// Each details file with an Area value overwrites this, so after LoadWorld it holds the area
	/// of the last of the four tiles that has a details file.
	/// </summary>
	[HideInInspector]public string WorldArea;
	
	/// <summary>
	/// Pixel offsets inside the 512-pixel window of the grid's low-x and low-z edges. Each part
	/// covers 16 pixels, so the grid spans pxstartx to pxstartx + 48 and the central part starts at
	/// pxstartx + 16. LoadWorld first sets these to the aircraft's own pixel, LoadTerrains snaps
	/// them to a multiple of 16, and every shift moves them by 16.
	/// </summary>
	[HideInInspector]public int pxstartx = 256;
	[HideInInspector]public int pxstarty = 256;
	/// <summary>
	/// In Mercator mode, FixedUpdate recomputes these from the aircraft position on every physics
	/// step unless a replay is running; during a replay, the replay frames supply them.
	/// </summary>
	[HideInInspector]public float CurrentLatitude = 0;
	[HideInInspector]public float CurrentLongitude = 0;
	/// <summary>
	/// Longitude and latitude at pixel 256 of the window in each direction, the point where the
	/// four tiles meet; LoadPolar sets them to 0 and to plus or minus 90.
	/// </summary>
	[HideInInspector]public float MapCenterLongitude = 0;
	[HideInInspector]public float MapCenterLatitude = 0;
	/// <summary>
	/// Latitude span of the whole 512-pixel window multiplied by 111120; zero in polar mode.
	/// </summary>
	[HideInInspector]public float LatitudeMapExt = 0;
	
	/// <summary>
	/// RemoveElement takes an element out of this list and destroys the waypoint with the same
	/// name.
	/// </summary>
	[HideInInspector]public List<GameObject> InstantiatedElements;
	
	/// <summary>
	/// A 512 by 512 height texture rebuilt on every LoadWorld from four 256-pixel tiles; tile
	/// (offsetx, offsety) lands at pixel (256 * offsetx, 256 * offsety).
	/// </summary>
	[HideInInspector]public Texture2D World ;
	
	/// <summary>
	/// Set by Initialize to the last navigator that called it.
	/// </summary>
	[HideInInspector]public static RNavigator ActiveNavigator;
	
	/// <summary>
	/// Initialize finds this by the name "Waypoints". Every shift moves its children, and every
	/// LoadTerrains destroys them.
	/// </summary>
	[HideInInspector]public Transform Waypoints;
	
	/// <summary>
	/// LoadWorld and LoadPolar replace this with an empty list; LoadWorldPart then appends the
	/// airports of every tile that has a details file.
	/// </summary>
	[HideInInspector]public List<World_airport> Airports = new List<World_airport>();
	
	/// <summary>
	/// Initialize finds this by the name "Airs"; every shift moves its children, but LoadTerrains
	/// does not destroy them.
	/// </summary>
	[HideInInspector]public Transform Airs;
	
	/// <summary>
	/// Same 512-pixel layout as World, filled from the city data tiles.
	/// </summary>
	[HideInInspector]public Texture2D Cities;
	
	/// <summary>
	/// True from LoadPolar until the next LoadWorld. It selects the polar branches of FixedUpdate,
	/// WorldPositionFromCoords and GetTerrainTextureOver, and it stops LoadTerrains from
	/// recomputing pxstartx and pxstarty.
	/// </summary>
	[HideInInspector]public bool Polar = false;
	
	/// <summary>
	/// Column and row index of the window's first 256-pixel tile. LoadWorldPart wraps columns over
	/// 64 tiles; LoadWorld clamps rows to 0 through 40, and reaching row 40 or row 0 at the window
	/// edge switches to polar mode.
	/// </summary>
	private int quadro_x = 0;
	private int quadro_y = 0;
	
	/// <summary>
	/// Scene size of one terrain part along x and z. LoadWorld computes both from the same cosine,
	/// so parts are square; in polar mode both are 20000.
	/// </summary>
	[HideInInspector]public float longitudeWidth = 0;
	[HideInInspector]public float latitudeHeight = 0;
	
	/// <summary>
	/// Net number of grid shifts along each axis since the last LoadTerrains: right and up add one,
	/// left and down subtract one.
	/// </summary>
	[HideInInspector]public int pxoffsetx = 0;
	[HideInInspector]public int pxoffsety = 0;
	
	/// <summary>
	/// Absolute map pixel of the window's corner, quadro_x * 256 and quadro_y * 256; the pixel
	/// conversions add pxstartx and pxstarty to these.
	/// </summary>
	[HideInInspector]	public int quadroStartx = 0;
	[HideInInspector]	public int quadroStarty = 0;
	
	/// <summary>
	/// Bearing of the aircraft as seen from poloPosition, taken by FixedUpdate in polar mode from
	/// atan2 of the x and z offsets, plus 180 near the southern pole; LoadWorld resets it to zero.
	/// </summary>
	[HideInInspector]public float PoleHeading = 0f; //angolo rispetto al Nord
	/// <summary>
	/// Longitude at the moment polar mode starts; in polar mode the current longitude is this value
	/// minus PoleHeading, wrapped into -180 to 180.
	/// </summary>
	private float polarStartLongitude  = 0f;
	
	/// <summary>
	/// Every shift sets this to true before it starts, and setNeighbors clears it after its delay,
	/// so FixedUpdate starts no new shift while the previous one is still settling.
	/// </summary>
	[HideInInspector]public bool Loading;
	
	/// <summary>
	/// Read-only access to the window's tile column and row.
	/// </summary>
	public int Quadro_X
	{
		get
		{
			return quadro_x;
		}
	}
	public int Quadro_Y
	{
		get
		{
			return quadro_y;
		}
	}
	
	/// <summary>
	/// Indexed [column, row]: column 0 has the lowest x and row 0 the highest z, matching
	/// GetTerrainPartOver. Shifts move the objects and reorder this array, so the indices always
	/// describe the current layout.
	/// </summary>
	[HideInInspector]public TerrainPart[ , ] terrainPart = new TerrainPart[ 3 , 3];
	/// <summary>
	/// Texture set name of each loaded tile, indexed [offsetx, offsety] as in LoadWorldPart and
	/// read back by GetTerrainTextureOver.
	/// </summary>
	string[ , ] textureSet = new string[2 , 2];
	
	/// <summary>
	/// Scene position of the pole in polar mode; each polar shift moves it by one part, together
	/// with the rest of the scene.
	/// </summary>
	Vector3 poloPosition = Vector3.zero;

	/// <summary>
	/// Guards the one-time part of Initialize, so the cache reset and the part setup happen only on
	/// the first call.
	/// </summary>
	bool initialized;
	
	/// <summary>
	/// Inizializzazione
	/// </summary>
	public void Initialize()
	{
		// ActiveNavigator is set on every call, even when the setup below is skipped.
		ActiveNavigator = this;
		
		if(!initialized)
		{
			
			NavigationManager.ResetCache();
			
			Noise = new float[65 * 65];
			
			for(int y = 0; y < 65; y++)
            {
                for(int x = 0; x < 65; x++)
                    Noise[x + y * 65] = ext.GetPixel(x,y).a;
            }
			
			initialized = true;
			
			// The first index is the column and the second the row, so Terrain4 starts the middle
			// row.
			terrainPart[0,0] = Terrain1;
			terrainPart[1,0] = Terrain2;
			terrainPart[2,0] = Terrain3;
			terrainPart[0,1] = Terrain4;
			terrainPart[1,1] = Terrain5;
			terrainPart[2,1] = Terrain6;
			terrainPart[0,2] = Terrain7;
			terrainPart[1,2] = Terrain8;
			terrainPart[2,2] = Terrain9;		
				
			// Each part is set up once here; LoadTerrains later calls InitTerrain and LoadTerrain
			// on every reload.
			terrainPart[ 0 , 0 ].Init();
			terrainPart[ 1 , 0 ].Init();
			terrainPart[ 2 , 0 ].Init();
			terrainPart[ 0 , 1 ].Init();
			terrainPart[ 1 , 1 ].Init();
			terrainPart[ 2 , 1 ].Init();
			terrainPart[ 0 , 2 ].Init();
			terrainPart[ 1 , 2 ].Init();
			terrainPart[ 2 , 2 ].Init();
			
			// GameObject.Find returns null when no object has the given name, so the scene must
			// contain objects named Waypoints and Airs.
			Waypoints = GameObject.Find("Waypoints").transform;
			
			Airs = GameObject.Find("Airs").transform;
			
			InstantiatedElements = new List<GameObject>();
			
		}
		
	}
	
	/// <summary>
	/// Calculates the pixel from latitude.
	/// </summary>
	/// <returns>
	/// The pixel from latitude.
	/// </returns>
	/// <param name='lat'>
	/// Lat.
	/// </param>
	public float CalculatePixelFromLatitude(float lat)
    {
		// ln((1 + sin φ) / cos φ) is the Mercator y of latitude φ, scaled by 2607.5945 and offset
		// by 5376. Latitude 0 gives pixel 5376, and 45 degrees gives ln(2.414) ≈ 0.881, so pixel ≈
		// 7674. The value grows without limit toward the poles.
		return 5376.0f + 2607.5945f * Mathf.Log(( 1.0f + Mathf.Sin(lat * Mathf.Deg2Rad)) / Mathf.Cos(lat * Mathf.Deg2Rad));
    }
	
	/// <summary>
	/// Calculates the latitude from pixel.
	/// </summary>
	/// <returns>
	/// The latitude from pixel.
	/// </returns>
	/// <param name='y'>
	/// Y.
	/// </param>
	public float CalculateLatitudeFromPixel(float y)
    {
		// asin(tanh(u)) inverts ln((1 + sin φ) / cos φ), so with the same constants this undoes
		// CalculatePixelFromLatitude: pixel 7674 gives back about 45 degrees and pixel 5376 gives
		// 0.
		return Mathf.Asin((float)Math.Tanh((y - 5376) / (2607.5945150546850920046224248186))) * 180 / (float)Math.PI;
    }
	
	/// <summary>
	/// Calculates the pixel from longitude.
	/// </summary>
	/// <returns>
	/// The pixel from longitude.
	/// </returns>
	/// <param name='lon'>
	/// Lon.
	/// </param>
	public float CalculatePixelFromLongitude(float lon)
    {
		// Linear mapping of 360 degrees onto 16384 pixels: -180 maps to 0, 0 to 8192 and 180 to
		// 16384.
		return ((180 + lon) / 360) * 16384;
    }
	
	/// <summary>
	/// Calculates the longitude from pixel.
	/// </summary>
	/// <returns>
	/// The longitude from pixel.
	/// </returns>
	/// <param name='y'>
	/// Y.
	/// </param>
	public float CalculateLongitudeFromPixel(float y)
    {
		
		// Inverse of CalculatePixelFromLongitude. A result past either end is corrected by a
		// single 360-degree step: pixel 24576 gives 360 and then 0, and pixel -100 gives about
		// -182.2 and then 177.8.
		float ret = -180 + ( y / 16384 ) * 360;
		
		if(ret > 180)
		{
			ret -= 360;	
		}		
		else if(ret < -180)
		{
			ret += 360;	
		}
		
		return ret;
		
    }
	
	/// <summary>
	/// Loads the world quartet.
	/// </summary>
	/// <param name='lat'>
	/// Lat.
	/// </param>
	/// <param name='lon'>
	/// Lon.
	/// </param>
	public void LoadWorld(float lat, float lon)
	{
		
		// Mercator mode always starts with no pole bearing, which is why the polar exit paths read
		// PoleHeading before they call this method.
		Polar = false;
		PoleHeading = 0;
		
		float _y = CalculatePixelFromLatitude(lat);
		float _x = CalculatePixelFromLongitude(lon);
		
		// Tile indices of the aircraft's pixel; rows above 40 are capped at 40.
		quadro_x = Mathf.FloorToInt(_x / 256);
		quadro_y = Mathf.Min(40, Mathf.FloorToInt(_y / 256));
		
		World = new Texture2D( 512, 512, TextureFormat.RGB24, false);
		
		Cities = new Texture2D( 512, 512, TextureFormat.RGB24, false);
		
		
		// Example for latitude 0 and longitude 0: _x = 8192 and _y = 5376 give tile column 32 and
		// row 21 with offsets 0 and 0. Both offsets are below 128, so the window steps back to
		// column 31 and row 20 and both offsets become 256. Leaving aside the row cap and clamp,
		// each offset ends between 128 and 383.
		pxstartx = Mathf.FloorToInt(_x - quadro_x * 256);
		pxstarty = Mathf.FloorToInt(_y - quadro_y * 256); 
		
		if(pxstartx < 128)
		{
			quadro_x--;
			pxstartx += 256;
		}
		
		if(pxstarty < 128)
		{
			quadro_y--;
			pxstarty += 256;
		}
		
		// Keeps the row inside 0 to 40 after the step back.
		quadro_y = Mathf.Clamp(quadro_y,0, 40 );
		
		// In the example above these become 7936 and 5120.
		quadroStartx = quadro_x * 256;
		quadroStarty = quadro_y * 256;
		
		// Pixel 256 past the corner is the middle of the 512-pixel window; in the example this
		// gives longitude 0 and latitude 0.
		MapCenterLongitude = CalculateLongitudeFromPixel( quadroStartx + 256 );
		MapCenterLatitude = CalculateLatitudeFromPixel( quadroStarty + 256 );
		
		float latStart = CalculateLatitudeFromPixel( quadroStarty );
		float latEnd = CalculateLatitudeFromPixel( quadroStarty + 512);
		
		// DeltaAngle returns the signed shortest difference between the latitudes of the window's
		// bottom and top edges.
		LatitudeMapExt = Mathf.DeltaAngle(latStart, latEnd) * 111120;
		
		// Both sizes use the cosine of the center latitude, so one part measures 39103 units at
		// the equator and about 19552 at 60 degrees.
		longitudeWidth = Mathf.Cos(Mathf.Abs(MapCenterLatitude) * Mathf.Deg2Rad) * 39103f;
		
	    latitudeHeight = Mathf.Cos(Mathf.Abs(MapCenterLatitude) * Mathf.Deg2Rad) * 39103f;
		
		// Cleared before the four tiles append their airports.
		Airports = new List<World_airport>();
			
		// Initialize must run before LoadWorldPart and LoadTerrains, which use terrainPart and the
		// Waypoints transform; after the first call it only updates ActiveNavigator.
		Initialize();
			
		// The tiles load in the order (0,0), (0,1), (1,0), (1,1). When forceMemoryRelease is set,
		// unused assets are unloaded after each tile.
		LoadWorldPart(0,0);
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		LoadWorldPart(0,1);
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		LoadWorldPart(1,0);
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		LoadWorldPart(1,1);

		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Ocean.renderer.material = WeatherSet.ActiveWeatherSet.OceanMaterial;
		
		// New 48 by 48 ocean map for the 3 by 3 grid, repeated when sampled past its edges;
		// setNeighbors fills it.
		OceanMap = new Texture2D(48,48,TextureFormat.RGB24,false);
		
		OceanMap.wrapMode = TextureWrapMode.Repeat;
		
		Ocean.renderer.material.SetTexture("_WaterMap",OceanMap);
		
		// The water map spans three parts, the width of the whole grid.
		Ocean.GetComponent<CyvavanWaterMove>().SetWaterMapSize(latitudeHeight * 3f);
		
	}
	
	/// <summary>
	/// Loads the terrains.
	/// </summary>
	/// <param name='lat'>
	/// Lat.
	/// </param>
	/// <param name='lon'>
	/// Lon.
	/// </param>
	public void LoadTerrains(float lat, float lon)
	{
		
		// Full rebuild of the grid at the given coordinates; LoadWorld, or LoadPolar in polar
		// mode, must have set the part size and window first.
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		foreach( Transform tr in Waypoints) 
			UnityEngine.Object.Destroy(tr.gameObject); 
		
		CurrentLatitude = lat;
		CurrentLongitude = lon;
		
		// In polar mode the pixel offsets stay as they are, since there is no Mercator window.
		if(!Polar)
		{
			float _y = CalculatePixelFromLatitude(lat);
			float _x = CalculatePixelFromLongitude(lon);
		
			// Snaps each offset to a multiple of 16, one part back from the aircraft's pixel, so
			// the aircraft lands in the central part. Example: _x = 8192 with quadroStartx = 7936
			// gives (256 - 16) / 16 = 15, so pxstartx = 240 and the central part covers pixels 256
			// to 271.
			pxstartx = Mathf.FloorToInt((_x - quadroStartx - 16) / 16) * 16 ;
			pxstarty = Mathf.FloorToInt((_y - quadroStarty - 16) / 16) * 16 ;		
		}		
	
		// The shift counters restart with every full rebuild.
		pxoffsetx = 0;
		
		pxoffsety = 0;
		
		// Each part's position is the low-x, low-z corner of its band in GetTerrainPartOver, so
		// the central part covers -longitudeWidth / 2 to longitudeWidth / 2 in x and the same
		// range of latitudeHeight in z.
		terrainPart[0,0].transform.localPosition = new Vector3((-longitudeWidth / 2) * 3, 0, latitudeHeight / 2);		
		terrainPart[1,0].transform.localPosition = new Vector3(-longitudeWidth / 2, 0, latitudeHeight / 2);
		terrainPart[2,0].transform.localPosition = new Vector3(longitudeWidth / 2, 0, latitudeHeight / 2);
		terrainPart[0,1].transform.localPosition = new Vector3((-longitudeWidth / 2) * 3, 0, -latitudeHeight / 2);
		terrainPart[1,1].transform.localPosition = new Vector3(-longitudeWidth / 2, 0, -latitudeHeight / 2);
		terrainPart[2,1].transform.localPosition = new Vector3(longitudeWidth / 2, 0, -latitudeHeight / 2);
		terrainPart[0,2].transform.localPosition = new Vector3((-longitudeWidth / 2) * 3, 0, (-latitudeHeight / 2) * 3);
		terrainPart[1,2].transform.localPosition = new Vector3(-longitudeWidth / 2, 0, (-latitudeHeight / 2) * 3);
		terrainPart[2,2].transform.localPosition = new Vector3(longitudeWidth / 2, 0, (-latitudeHeight / 2) * 3);
		
		// Every part is reset before any part loads data.
		Terrain1.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		Terrain2.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain3.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain4.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain5.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain6.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		Terrain7.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain8.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
	
		Terrain9.InitTerrain();	
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		// LoadTerrain receives the row counted from the low-z side, so array row 0 loads as 2 and
		// row 2 as 0; the shift methods use the same convention.
		terrainPart[0,0].LoadTerrain(0,2);	
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		terrainPart[1,0].LoadTerrain(1,2);		
				
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[2,0].LoadTerrain(2,2);			
						
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[0,1].LoadTerrain(0,1);		
						
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[1,1].LoadTerrain(1,1);		
						
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[2,1].LoadTerrain(2,1);		
						
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[0,2].LoadTerrain(0,0);		
						
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[1,2].LoadTerrain(1,0);		
						
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[2,2].LoadTerrain(2,0);	
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		// After a zero-second wait, setNeighbors links the parts, fills OceanMap and clears
		// Loading.
		StartCoroutine( setNeighbors(0.0f));		

		// The cloud intensity selects the look: below 0.4 both layers are hidden, from 0.4 up to
		// 0.8 the first material pair is used, and from 0.8 on the second pair.
		if(WeatherSet.ActiveWeatherSet.CloudsLayerIntensity < 0.4f)
		{
			
			CloudsLayer1Transform.gameObject.SetActive(false);
			CloudsLayer2Transform.gameObject.SetActive(false);
			
		}
		else if(WeatherSet.ActiveWeatherSet.CloudsLayerIntensity >= 0.4f && WeatherSet.ActiveWeatherSet.CloudsLayerIntensity < 0.8f)
		{	
			
			CloudsLayer1Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer1Material;
			
			CloudsLayer2Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer1aMaterial;
		}
		else
		{
			
			CloudsLayer1Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer2Material;
			
			CloudsLayer2Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer2aMaterial;
		}
		
		// Layer 1 sits 900 above CloudsHeight. Layer 2 sits 50 higher for a double layer and at
		// 900 plus twice CloudsHeight otherwise; CloudsHeight 300 gives 1200 for layer 1 and 1250
		// or 1500 for layer 2.
		CloudsLayer1Transform.localPosition = new Vector3(0,900 + WeatherSet.ActiveWeatherSet.CloudsHeight, 0);
		
		if(WeatherSet.ActiveWeatherSet.CloudsLayerDouble)
		CloudsLayer2Transform.localPosition = new Vector3(0,900 + WeatherSet.ActiveWeatherSet.CloudsHeight + 50f, 0);
		else
		CloudsLayer2Transform.localPosition = new Vector3(0,900 + WeatherSet.ActiveWeatherSet.CloudsHeight * 2f, 0);			
		
		// This final unload runs whatever forceMemoryRelease says.
		Resources.UnloadUnusedAssets();
			
	}
	
	/// <summary>
	/// Loads the terrains.
	/// </summary>
	/// <param name='pxstartx'>
	/// Pxstartx.
	/// </param>
	/// <param name='pxstarty'>
	/// Pxstarty.
	/// </param>
	public void LoadTerrains(int pxstartx, int pxstarty)
	{
		
		// Replay variant: it uses the recorded pixel offsets as they are instead of deriving them
		// from coordinates, so a replay rebuilds the same grid that was on screen. Unlike the
		// coordinate overload, it sets no coordinates and unloads no assets before it starts.
		foreach( Transform tr in Waypoints) 
			UnityEngine.Object.Destroy(tr.gameObject); 
		
		this.pxstartx = pxstartx;
		this.pxstarty = pxstarty;
		
		terrainPart[0,0].transform.localPosition = new Vector3((-longitudeWidth / 2) * 3, 0, latitudeHeight / 2);		
		terrainPart[1,0].transform.localPosition = new Vector3(-longitudeWidth / 2, 0, latitudeHeight / 2);
		terrainPart[2,0].transform.localPosition = new Vector3(longitudeWidth / 2, 0, latitudeHeight / 2);
		terrainPart[0,1].transform.localPosition = new Vector3((-longitudeWidth / 2) * 3, 0, -latitudeHeight / 2);
		terrainPart[1,1].transform.localPosition = new Vector3(-longitudeWidth / 2, 0, -latitudeHeight / 2);
		terrainPart[2,1].transform.localPosition = new Vector3(longitudeWidth / 2, 0, -latitudeHeight / 2);
		terrainPart[0,2].transform.localPosition = new Vector3((-longitudeWidth / 2) * 3, 0, (-latitudeHeight / 2) * 3);
		terrainPart[1,2].transform.localPosition = new Vector3(-longitudeWidth / 2, 0, (-latitudeHeight / 2) * 3);
		terrainPart[2,2].transform.localPosition = new Vector3(longitudeWidth / 2, 0, (-latitudeHeight / 2) * 3);		
		
		// The reset, load, neighbour and cloud steps below match the coordinate overload.
		Terrain1.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		Terrain2.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain3.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain4.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain5.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain6.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain7.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain8.InitTerrain();
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		Terrain9.InitTerrain();	
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		terrainPart[0,0].LoadTerrain(0,2);	
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		terrainPart[1,0].LoadTerrain(1,2);		
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[2,0].LoadTerrain(2,2);		
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[0,1].LoadTerrain(0,1);		
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[1,1].LoadTerrain(1,1);		
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[2,1].LoadTerrain(2,1);		
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[0,2].LoadTerrain(0,0);		
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[1,2].LoadTerrain(1,0);		
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();

		terrainPart[2,2].LoadTerrain(2,0);	
		
		if(QualitySet.forceMemoryRelease)
		Resources.UnloadUnusedAssets();
		
		StartCoroutine( setNeighbors(0.0f));	
		
		if(WeatherSet.ActiveWeatherSet.CloudsLayerIntensity < 0.4f)
		{
			
			CloudsLayer1Transform.gameObject.SetActive(false);
			CloudsLayer2Transform.gameObject.SetActive(false);
			
		}
		else if(WeatherSet.ActiveWeatherSet.CloudsLayerIntensity >= 0.4f && WeatherSet.ActiveWeatherSet.CloudsLayerIntensity < 0.8f)
		{	
			
			CloudsLayer1Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer1Material;
			
			CloudsLayer2Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer1aMaterial;
		}
		else
		{
			
			CloudsLayer1Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer2Material;
			
			CloudsLayer2Transform.GetComponent<MeshRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsLayer2aMaterial;
		}
		
		CloudsLayer1Transform.localPosition = new Vector3(0,900 + WeatherSet.ActiveWeatherSet.CloudsHeight, 0);
		
		if(WeatherSet.ActiveWeatherSet.CloudsLayerDouble)
		CloudsLayer2Transform.localPosition = new Vector3(0,900 + WeatherSet.ActiveWeatherSet.CloudsHeight + 50f, 0);
		else
		CloudsLayer2Transform.localPosition = new Vector3(0,900 + WeatherSet.ActiveWeatherSet.CloudsHeight * 2f, 0);	
		
		Resources.UnloadUnusedAssets();
		
	}
	
	/// <summary>
	/// Gets the terrain texture set over position.
	/// </summary>
	/// <returns>
	/// The terrain texture over.
	/// </returns>
	/// <param name='x'>
	/// X.
	/// </param>
	/// <param name='y'>
	/// Y.
	/// </param>
	public string GetTerrainTextureOver(float x, float y)
	{
		// x and y are pixels within the 512-pixel window. Each 256-pixel quadrant returns the
		// texture set of the tile loaded at that offset, so (300, 100) gives textureSet[1,0];
		// polar mode always returns "polar".
		if(Polar)
		{
			return "polar";
		}
		else if(x < 256 && y < 256)
		{
			return textureSet[0,0];
		}
		else if(x >= 256 && y < 256)
		{
			return textureSet[1,0];
		}
		else if(x < 256 && y >= 256)
		{
			return textureSet[0,1];
		}
		else
		{
			return textureSet[1,1];
		}
		
	}
	/// <summary>
	/// Loads the aiports data.
	/// </summary>
	/// <returns>
	/// The aiports data.
	/// </returns>
	/// <param name='x_index'>
	/// X index.
	/// </param>
	/// <param name='y_index'>
	/// Y index.
	/// </param>
	public static List<World_airport> LoadAiportsData(int x_index, int y_index)
	{
		// Parses one tile's details file into a new list without touching this navigator's state;
		// a missing file gives an empty list. Detail.Airport holds the airports, each with its
		// Runway and Buildings arrays.
		List<World_airport> airports = new List<World_airport>();
		
		TextAsset txdet = Resources.Load(string.Format("world/details/detailsdata_{0:00}_{1:00}", x_index , y_index), typeof(TextAsset)) as TextAsset;
		
		if(txdet!=null)
		{
		// Parse the message.
        JObject message = JObject.Parse(txdet.text);
		
		JArray airportsval = (JArray)message["Detail"]["Airport"];
		
		foreach (var airport in airportsval)
        {			
						
			string offset = string.Empty;
			
			//World_airport
			string ident = string.Empty;			
			string name = string.Empty;
			float latitude = 0;
			float longitude = 0;			
						
			ident = (string)airport["Ident"];
			name = (string)airport["Name"];
			latitude = (float)airport["Latitude"];
			longitude = (float)airport["Longitude"];
			
			World_airport ap = new World_airport();
			
			ap.Ident = ident;
			ap.Name = name;
			ap.Latitude = latitude;
			ap.Longitude = longitude;
			ap.Heading = (float)airport["Heading"];
			ap.BaseType = (string)airport["BaseType"];
			
			offset  = (string)airport["Offset"];
			
			// The Offset string "x;z" becomes (x, 0, z). Runways use -4.8 as the height instead,
			// and buildings use 0.1.
			ap.Offset = new Vector3(float.Parse(offset.Split(';')[0], Master.SysCulture), 0, float.Parse(offset.Split(';')[1], Master.SysCulture));
			
			airports.Add(ap);		
			
			bool first = true;
			
			JArray runways = (JArray)airport["Runway"];			
			
			foreach (var runway in runways)
	        {
				World_runway rw = new World_runway();
				rw.Name = "runway0";
				rw.Heading = (float)runway["Heading"];
				rw.Lenght = (float)runway["Lenght"];
				
				string Idents = (string)runway["Idents"];
				
				// Idents holds two identifiers separated by a semicolon; either side may be empty,
				// but the semicolon must be present for index 1 to exist.
				rw.HEIdent = Idents.Split(';')[0];
				rw.LEIdent = Idents.Split(';')[1];
				
				// An empty identifier is derived from the heading. Heading 90 gives (90.5 + 180) /
				// 10 = 27.05, so "27" for HEIdent, and 90.5 / 10 = 9.05, so "9" for LEIdent; % 37
				// keeps the LEIdent number below 37, and the HEIdent number wraps into 1 to 36.
				if(string.IsNullOrEmpty(rw.HEIdent))
				{
					int ide = ((int)((rw.Heading + 0.5f + 180f) / 10f) - 1) % 36 + 1;
					rw.HEIdent = ide.ToString();
				}
				
				if(string.IsNullOrEmpty(rw.LEIdent))
				{
					int ide = (int)((rw.Heading + 0.5f) / 10f % 37);
					rw.LEIdent = ide.ToString();
				}
				
				float width = 0;
				
				offset  = (string)runway["Offset"];
				
				float height = -4.8f;
				
				rw.Offset = new Vector3(float.Parse(offset.Split(';')[0], Master.SysCulture), height, float.Parse(offset.Split(';')[1], Master.SysCulture));
				
				// Lenght times 0.305 selects the model in bands 500 wide around each multiple of
				// 1000: Lenght 3000 gives 915 and "runway1", 10000 gives 3050 and "runway5", and
				// anything under 750 keeps "runway0".
				width = rw.Lenght * 0.305f;
				
				if(width >= 750 && width < 1250)
				{
					rw.Name = "runway1";
				}
				else if(width >= 1250 && width < 1750)
				{
					rw.Name = "runway2";
				}
				else if(width >= 1750 && width < 2250)
				{
					rw.Name = "runway3";
				}
				else if(width >= 2250 && width < 2750)
				{
					rw.Name = "runway4";
				}
				else if(width >= 2750 && width < 3250)
				{
					rw.Name = "runway5";
				}
				else if(width >= 3250 && width < 3750)
				{
					rw.Name = "runway6";
				}
				else if(width >= 3750 && width < 4250)
				{
					rw.Name = "runway7";
				}
				else if(width >= 4250)
				{
					rw.Name = "runway8";
				}

                // Only the first runway of an airport can become a platform, and only when
                // BaseType is neither "4" nor "5".
                if (first)
                {
                    first = false;

                    if (ap.BaseType != "4" && ap.BaseType != "5")
                        rw.Platform = true;
                }

                string Type = (string)runway["Type"];
				
				rw.Type = Type;

                // Type "T" overrides the size-based name chosen above.
                if (Type == "T")
                {
                    rw.Name = "runwayTemp";
                }
				
				ap.Runways.Add(rw);
				
			}
	
			JArray buildings = (JArray)airport["Buildings"];
			
			foreach (var building in buildings)
	        {
				World_building bu = new World_building();
				
				bu.Name = (string)building["Name"];
				
				offset  = (string)building["Offset"];
				
				
				bu.Offset = new Vector3(float.Parse(offset.Split(';')[0], Master.SysCulture), 0.1f, float.Parse(offset.Split(';')[1], Master.SysCulture));
				
				bu.Heading = (float)building["Heading"];
				
				ap.Buildings.Add(bu);				
			}
		}
		}
		
		return airports;
	}
	
	
	/// <summary>
	/// Loads the window tile at (offsetx, offsety), each 0 or 1, from map tile (quadro_x + offsetx,
	/// quadro_y + offsety). Heights go into World and cities into Cities; when a details file
	/// exists, it also sets the texture set and WorldArea and appends airports to Airports.
	/// </summary>
	void LoadWorldPart(int offsetx, int offsety)
	{	
		
		int sx = quadro_x + offsetx;
		int sy = quadro_y + offsety;

		// Columns wrap around the 64 map tiles: column -1 after LoadWorld's step back becomes 63,
		// and column 64 becomes 0. Rows are not wrapped.
		if(sx > 63)
		{
			sx = 0;
		}
		else if(sx < 0)
		{
			sx = 63;	
		}
		
		TextAsset txhei =  Resources.Load(string.Format("world/heights/heightdata_{0:00}_{1:00}", sx, sy), typeof(TextAsset)) as TextAsset;
		
		// A missing height tile falls back to the heightdata_0 asset; the city lookup below uses
		// the same fallback.
		if(! txhei ) 
		{
			txhei =  Resources.Load(string.Format("world/heights/heightdata_0"), typeof(TextAsset)) as TextAsset;
		}
		
		Texture2D te = new Texture2D(256,256,TextureFormat.RGB24,false);
		
		// LoadImage decodes the asset's bytes as an image and resizes te to match, so the image
		// must be 256 by 256 for its pixels to fill the 256 by 256 block.
		te.LoadImage(txhei.bytes);
		
		World.SetPixels(256 * offsetx , 256 * offsety , 256, 256, te.GetPixels());
	
		World.Apply();
		
		txhei =  Resources.Load(string.Format("world/cities/citydata_{0:00}_{1:00}", sx, sy), typeof(TextAsset)) as TextAsset;
		
		if(! txhei ) 
		{
			txhei =  Resources.Load(string.Format("world/heights/heightdata_0"), typeof(TextAsset)) as TextAsset;
		}
		
		te = new Texture2D(256,256,TextureFormat.RGB24,false);
		
		te.LoadImage(txhei.bytes);
		
		Cities.SetPixels(256 * offsetx , 256 * offsety , 256, 256, te.GetPixels());
			
		Cities.Apply();
		
		// Default texture set for a tile without a details file.
		textureSet[offsetx,offsety] = "europe";
		
		TextAsset txdet =  Resources.Load(string.Format("world/details/detailsdata_{0:00}_{1:00}", sx, sy), typeof(TextAsset)) as TextAsset;
		
		if(txdet!=null)
		{
		// Parse the message.
        JObject message = JObject.Parse(txdet.text);

		// TextureSet and Area apply to the whole tile; when several tiles have details files, the
		// last one loaded decides WorldArea.
		textureSet[offsetx,offsety] = (string)message["Detail"]["TextureSet"];
			
		WorldArea = MngMain.GetWorldArea((string)message["Detail"]["Area"]);
		
		// The airport, runway and building fields are parsed the same way as in LoadAiportsData,
		// but the results go into the shared Airports list.
		JArray airports = (JArray)message["Detail"]["Airport"];
		
		foreach (var airport in airports)
        {			
						
			string offset = string.Empty;
			
			//World_airport
			string ident = string.Empty;			
			string name = string.Empty;
			float latitude = 0;
			float longitude = 0;			
						
			ident = (string)airport["Ident"];
			name = (string)airport["Name"];
			latitude = (float)airport["Latitude"];
			longitude = (float)airport["Longitude"];
			
			World_airport ap = new World_airport();
			
			ap.Ident = ident;
			ap.Name = name;
			ap.Latitude = latitude;
			ap.Longitude = longitude;
			ap.Heading = (float)airport["Heading"];
			ap.BaseType = (string)airport["BaseType"];
			offset  = (string)airport["Offset"];
			
			ap.Offset = new Vector3(float.Parse(offset.Split(';')[0], Master.SysCulture), 0, float.Parse(offset.Split(';')[1], Master.SysCulture));
			
			Airports.Add(ap);		
			
			bool first = true;
			
			JArray runways = (JArray)airport["Runway"];			
			
			foreach (var runway in runways)
	        {
				World_runway rw = new World_runway();
				rw.Name = "runway0";
				rw.Heading = (float)runway["Heading"];
				rw.Lenght = (float)runway["Lenght"];
				
				string Idents = (string)runway["Idents"];
				
				rw.HEIdent = Idents.Split(';')[0];
				rw.LEIdent = Idents.Split(';')[1];
				
				if(string.IsNullOrEmpty(rw.HEIdent))
				{
					int ide = ((int)((rw.Heading + 0.5f + 180f) / 10f) - 1) % 36 + 1;
					rw.HEIdent = ide.ToString();
				}
				
				if(string.IsNullOrEmpty(rw.LEIdent))
				{
					int ide = (int)((rw.Heading + 0.5f) / 10f % 37);
					rw.LEIdent = ide.ToString();
				}
				
				float width = 0;
				
				offset  = (string)runway["Offset"];
				
				float height = -4.8f;
				
				rw.Offset = new Vector3(float.Parse(offset.Split(';')[0], Master.SysCulture), height, float.Parse(offset.Split(';')[1], Master.SysCulture));
				
				width = rw.Lenght * 0.305f;
				
				if(width >= 750 && width < 1250)
				{
					rw.Name = "runway1";
				}
				else if(width >= 1250 && width < 1750)
				{
					rw.Name = "runway2";
				}
				else if(width >= 1750 && width < 2250)
				{
					rw.Name = "runway3";
				}
				else if(width >= 2250 && width < 2750)
				{
					rw.Name = "runway4";
				}
				else if(width >= 2750 && width < 3250)
				{
					rw.Name = "runway5";
				}
				else if(width >= 3250 && width < 3750)
				{
					rw.Name = "runway6";
				}
				else if(width >= 3750 && width < 4250)
				{
					rw.Name = "runway7";
				}
				else if(width >= 4250)
				{
					rw.Name = "runway8";
				}

                if (first)
                {
                    first = false;

                    if (ap.BaseType != "4" && ap.BaseType != "5")
                        rw.Platform = true;
                }

                string Type = (string)runway["Type"];
				
				rw.Type = Type;

                if (Type == "T")
                {
                    rw.Name = "runwayTemp";
                }
				
				ap.Runways.Add(rw);
				
			}
	
			JArray buildings = (JArray)airport["Buildings"];
			
			foreach (var building in buildings)
	        {
				World_building bu = new World_building();
				
				bu.Name = (string)building["Name"];
				
				offset  = (string)building["Offset"];
				
				
				bu.Offset = new Vector3(float.Parse(offset.Split(';')[0], Master.SysCulture), 0.1f, float.Parse(offset.Split(';')[1], Master.SysCulture));
				
				bu.Heading = (float)building["Heading"];
				
				ap.Buildings.Add(bu);				
			}
		}
		
		}
	}
	
	/// <summary>
	/// After the delay, links each part to its neighbours, rebuilds OceanMap from all nine parts
	/// and clears Loading, which lets FixedUpdate start the next shift. Shifts pass a delay of 3
	/// seconds and full rebuilds pass 0.
	/// </summary>
	IEnumerator setNeighbors(float delay) 
	{
		
		yield return new WaitForSeconds(delay);
		
		// The arguments are the left, higher-z, right and lower-z neighbours in that order; a part
		// on the grid's outer edge gets null on that side.
		terrainPart[0,0].PartTerrain.SetNeighbors(null, null, terrainPart[1,0].PartTerrain, terrainPart[0,1].PartTerrain);
		terrainPart[1,0].PartTerrain.SetNeighbors(terrainPart[0,0].PartTerrain, null, terrainPart[2,0].PartTerrain, terrainPart[1,1].PartTerrain);
		terrainPart[2,0].PartTerrain.SetNeighbors(terrainPart[1,0].PartTerrain, null, null, terrainPart[2,1].PartTerrain);	
		
		terrainPart[0,1].PartTerrain.SetNeighbors(null, terrainPart[0,0].PartTerrain, terrainPart[1,1].PartTerrain, terrainPart[0,2].PartTerrain);
		terrainPart[1,1].PartTerrain.SetNeighbors(terrainPart[0,1].PartTerrain, terrainPart[1,0].PartTerrain, terrainPart[2,1].PartTerrain, terrainPart[1,2].PartTerrain);
		terrainPart[2,1].PartTerrain.SetNeighbors(terrainPart[1,1].PartTerrain, terrainPart[2,0].PartTerrain, null, terrainPart[2,2].PartTerrain);	
		
		terrainPart[0,2].PartTerrain.SetNeighbors(null, terrainPart[0,1].PartTerrain, terrainPart[1,2].PartTerrain, null);
		terrainPart[1,2].PartTerrain.SetNeighbors(terrainPart[0,2].PartTerrain, terrainPart[1,1].PartTerrain, terrainPart[2,2].PartTerrain, null);
		terrainPart[2,2].PartTerrain.SetNeighbors(terrainPart[1,2].PartTerrain, terrainPart[2,1].PartTerrain, null, null);	
		
        // Row 0 goes into the top band at y 32 and row 2 into the band at y 0, and the column
        // index times 16 gives x; each part's OceanMap must be 16 by 16.
        OceanMap.SetPixels(0, 32, 16, 16, terrainPart[ 0 , 0 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(16, 32, 16, 16, terrainPart[ 1 , 0 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(32, 32, 16, 16, terrainPart[ 2 , 0 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(0, 16, 16, 16, terrainPart[ 0 , 1 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(16, 16, 16, 16, terrainPart[ 1 , 1 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(32, 16, 16, 16, terrainPart[ 2 , 1 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(0, 0, 16, 16, terrainPart[ 0 , 2 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(16, 0, 16, 16, terrainPart[ 1 , 2 ].OceanMap.GetPixels()); 
        OceanMap.SetPixels(32, 0, 16, 16, terrainPart[ 2 , 2 ].OceanMap.GetPixels()); 
        OceanMap.Apply();
		
		Loading = false;
		
	}
	
	/// <summary>
	/// Loads the polar.
	/// </summary>
	public void LoadPolar()
	{
		// Switches to polar mode without reloading the World texture; the caller then runs
		// LoadTerrains, which leaves pxstartx and pxstarty unchanged.
		Polar = true;
		
		polarStartLongitude = CurrentLongitude;
		
		if(CurrentLatitude > 0)
		{
		// The pole is placed on the +z axis at 111656 units per degree of remaining latitude, so
		// at latitude 80 it lies 1116560 units away. In the southern case, -90 - CurrentLatitude
		// is negative, which puts the pole on the -z side.
		poloPosition = new Vector3(0 , 0, 111656 * (90 - CurrentLatitude));
		MapCenterLatitude = 90;
		}
		else
		{
		poloPosition = new Vector3(0 , 0, 111656 * (-90 - CurrentLatitude));
		MapCenterLatitude = -90;	
		}
		
		MapCenterLongitude = 0;
	
		LatitudeMapExt = 0;
		
		// Fixed part size for polar mode, in place of the latitude-dependent value.
		longitudeWidth = 20000;
		
	    latitudeHeight = 20000;
	
		pxoffsetx = 0;
		
		pxoffsety = 0;
		
		Airports = new List<World_airport>();

	}

    /// <summary>
    /// Handles crossing the high-z edge in polar mode. More than 16 degrees from MapCenterLatitude,
    /// it returns to Mercator mode; otherwise it slides the grid as in Mercator mode and moves
    /// poloPosition with the scene.
    /// </summary>
    void upPolar()
    {
		if(Mathf.Abs(MapCenterLatitude - CurrentLatitude) > 16)
		{
			Debug.Log(PoleHeading);
			Debug.Log(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			
			// Reduces the aircraft's yaw by PoleHeading: with PoleHeading 30 and yaw 100, ANGLE is
			// -70 and the new yaw is 70. This must happen before LoadWorld, which resets
			// PoleHeading to 0.
			float ANGLE = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
			
			Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x , -ANGLE, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
			
			// The camera group gets a position built from the aircraft and camera positions and is
			// then turned by the same angle about the scene origin.
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x - Level.ActiveLevel.CameraGroup.transform.position.x,
																				Level.ActiveLevel.CameraGroup.transform.position.y   ,	
			                                                                    Level.ActiveLevel.ActiveAircraft.transform.position.z - Level.ActiveLevel.CameraGroup.transform.position.z);	
			
			Level.ActiveLevel.CameraGroup.transform.RotateAround(Vector3.zero,Vector3.up,-ANGLE);
						
			// Rebuilds the Mercator window and grid at the current coordinates, then places the
			// aircraft at the matching scene position without changing its height.
			LoadWorld(CurrentLatitude, CurrentLongitude);
			LoadTerrains(CurrentLatitude, CurrentLongitude);
			
			ChangeAircraftPosition( WorldPositionFromCoords( CurrentLatitude, CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y));
			
		}
		else
		{
			
			Loading = true;
			
			// The pole moves with the scene, which up() shifts by -latitudeHeight in z.
			poloPosition = new Vector3(poloPosition.x , poloPosition.y, poloPosition.z - latitudeHeight);

			up();
		}
		
		// Replays reset the cinema camera after every shift.
		if(Master.Replay)
		{
			Level.ActiveLevel.ResetCameraCinema();
		}
    }
	
	void upMercator()
	{
			// Once pxstarty passes 440, the grid's top edge is within 24 pixels of the window's
			// top, so the window is rebuilt around the current coordinates. In tile row 40 the
			// code enters polar mode instead; below 440 the grid slides one part north.
			if(pxstarty > 440)
			{
				
				if(quadro_y == 40)
				{					
					
					Debug.Log("POLAR");	
					
					LoadPolar();
					
					LoadTerrains(CurrentLatitude, CurrentLongitude);
				}
				else
				{			
					
					Debug.Log("RELOAD");
					
					LoadWorld(CurrentLatitude, CurrentLongitude);
					
					LoadTerrains(CurrentLatitude, CurrentLongitude);
				}
			
				// After a rebuild, the aircraft moves to its new scene position and the camera
				// group moves by the same offset, so their distance stays the same.
				Vector3 pos = WorldPositionFromCoords( CurrentLatitude, CurrentLongitude);
				
				Level.ActiveLevel.CameraGroup.transform.position = new Vector3(pos.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x,
	                                                                              Level.ActiveLevel.CameraGroup.transform.position.y   ,	
	                                                                              pos.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
				
				ChangeAircraftPosition( new Vector3(pos.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, pos.z));
			}
			else
			{
				
				// Loading must be set before the slide, so no other shift starts until
				// setNeighbors finishes.
				Loading = true;
				
				pxstarty+= 16;
				
				up();
				
			}
			
			
			
			if(Master.Replay)
			{
				Level.ActiveLevel.ResetCameraCinema();
			}
			
		
		
	}
	
	/// <summary>
	/// Recycles the low-z row as the new high-z row. Each remaining part takes the position of the
	/// part one row lower, the recycled parts take the old row 0 positions, and the array is
	/// reordered to match. Aircraft, camera group, waypoints and Airs then move by -latitudeHeight,
	/// which puts the aircraft back over the central part near the origin.
	/// </summary>
	void up()
	{ pxoffsety++;	
		//UP
		
		Debug.Log("UP");
		
		// The row 0 positions are saved before they are overwritten, because the recycled row
		// takes them.
		Vector3 pos00 = terrainPart[0,0].transform.position;
		Vector3 pos10 = terrainPart[1,0].transform.position;
		Vector3 pos20 = terrainPart[2,0].transform.position;
		
		TerrainPart temp00 = terrainPart[0,2];
		TerrainPart temp10 = terrainPart[1,2];
		TerrainPart temp20 = terrainPart[2,2];
		
		terrainPart[0,0].transform.position = terrainPart[0,1].transform.position;
		terrainPart[1,0].transform.position = terrainPart[1,1].transform.position;
		terrainPart[2,0].transform.position = terrainPart[2,1].transform.position;
		terrainPart[0,1].transform.position = terrainPart[0,2].transform.position;
		terrainPart[1,1].transform.position = terrainPart[1,2].transform.position;
		terrainPart[2,1].transform.position = terrainPart[2,2].transform.position;
		terrainPart[0,2].transform.position = pos00;
		terrainPart[1,2].transform.position = pos10;
		terrainPart[2,2].transform.position = pos20;
		
		terrainPart[0,2] = terrainPart[0,1];
		terrainPart[1,2] = terrainPart[1,1];
		terrainPart[2,2] = terrainPart[2,1];
		terrainPart[0,1] = terrainPart[0,0];
		terrainPart[1,1] = terrainPart[1,0];
		terrainPart[2,1] = terrainPart[2,0];
		terrainPart[0,0] = temp00;
		terrainPart[1,0] = temp10;
		terrainPart[2,0] = temp20;
		
		// Only the new row 0 loads data, passed as row 2 the same way as in LoadTerrains.
		terrainPart[0,0].LoadTerrain(0,2,0.0f);
		terrainPart[1,0].LoadTerrain(1,2,1.0f);
		terrainPart[2,0].LoadTerrain(2,2,2.0f);
			
		// An aircraft that has a parent transform is not moved here.
		if(Level.ActiveLevel.ActiveAircraft.transform.parent == null)
		{
			ChangeAircraftPosition( new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x , Level.ActiveLevel.ActiveAircraft.transform.position.y , Level.ActiveLevel.ActiveAircraft.transform.position.z - latitudeHeight));
		}
		
		Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x , Level.ActiveLevel.CameraGroup.transform.position.y , Level.ActiveLevel.CameraGroup.transform.position.z - latitudeHeight);
		
		foreach( Transform tr in Waypoints) 
		{
			tr.position = new Vector3(tr.position.x , tr.position.y , tr.position.z - latitudeHeight);
		}
		
		foreach( Transform tr in Airs) 
		{
			tr.position = new Vector3(tr.position.x , tr.position.y , tr.position.z - latitudeHeight);
		}

        // The ocean map slides down one 16-pixel band; the top band keeps old pixels until
        // setNeighbors rewrites all nine blocks.
        OceanMap.SetPixels(0, 0, 48, 32, OceanMap.GetPixels(0, 16, 48, 32));

        OceanMap.Apply();
		
		// Waits three seconds before the neighbours, the ocean map and Loading are updated.
		StartCoroutine( setNeighbors(3.0f));
		
	}
	
	void ChangeAircraftPosition(Vector3 pos)
	{
		// Moves the aircraft while keeping its offset from StateManager's lastAircraftPosition.
		// With the aircraft at z 20100 and the last position at z 20050, moving to z 100 sets the
		// last position to 50, so the difference of 50 survives the jump.
		Vector3 dist = Level.ActiveLevel.ActiveAircraft.transform.position - StateManager.ActiveStateManager.lastAircraftPosition;
		
		StateManager.ActiveStateManager.lastAircraftPosition = pos - dist;
		
		Level.ActiveLevel.ActiveAircraft.transform.position = pos;
		
	}
	
	/// <summary>
	/// Downs the polar.
	/// </summary>
	void downPolar()
	{
		// Mirror of upPolar for the low-z edge; the pole moves by +latitudeHeight with the scene.
		if(Mathf.Abs(MapCenterLatitude - CurrentLatitude) > 16)
		{
			Debug.Log(PoleHeading);
			Debug.Log(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			
			float ANGLE = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
			
			Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x , -ANGLE, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
			
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x - Level.ActiveLevel.CameraGroup.transform.position.x,
																				Level.ActiveLevel.CameraGroup.transform.position.y   ,	
			                                                                    Level.ActiveLevel.ActiveAircraft.transform.position.z - Level.ActiveLevel.CameraGroup.transform.position.z);	
			
			Level.ActiveLevel.CameraGroup.transform.RotateAround(Vector3.zero,Vector3.up,-ANGLE);
			
			
			LoadWorld(CurrentLatitude, CurrentLongitude);
			LoadTerrains(CurrentLatitude, CurrentLongitude);
			
			ChangeAircraftPosition( WorldPositionFromCoords( CurrentLatitude, CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y));
		}
		else
		{
			
			Loading = true;
			
			poloPosition = new Vector3(poloPosition.x , poloPosition.y, poloPosition.z + latitudeHeight);

			down();
		}
		
		if(Master.Replay)
		{
			Level.ActiveLevel.ResetCameraCinema();
		}
	}
	
	
	void downMercator()
	{
			// Mirror of upMercator: when pxstarty drops below 20 the window is rebuilt, and in
			// tile row 0 the code enters polar mode.
			if(pxstarty < 20)
			{
			
				if(quadro_y == 0)
				{					
					
					Debug.Log("POLAR");	

					LoadPolar();
					
					LoadTerrains(CurrentLatitude, CurrentLongitude);
				}
				else
				{						
					Debug.Log("RELOAD");
				
					LoadWorld(CurrentLatitude, CurrentLongitude);
					
					LoadTerrains(CurrentLatitude, CurrentLongitude);
				}
			
				Vector3 pos = WorldPositionFromCoords( CurrentLatitude, CurrentLongitude);
				
				Level.ActiveLevel.CameraGroup.transform.position = new Vector3(pos.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x,
	                                                                              Level.ActiveLevel.CameraGroup.transform.position.y   ,	
	                                                                              pos.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
				
				ChangeAircraftPosition( new Vector3(pos.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, pos.z));
			}
			else
			{
				
				Loading = true;
				
				pxstarty-= 16;
				
				down();
				
			}
			
			if(Master.Replay)
			{
				Level.ActiveLevel.ResetCameraCinema();
			}

	}
	
	void down()
	{ pxoffsety--;	
		//DOWN
		
		Debug.Log("DOWN");
		// Mirror of up(): row 0 is recycled to the low-z side, loaded with row 0 in LoadTerrain's
		// numbering, and the scene moves by +latitudeHeight.
		Vector3 pos00 = terrainPart[0,2].transform.position;
		Vector3 pos10 = terrainPart[1,2].transform.position;
		Vector3 pos20 = terrainPart[2,2].transform.position;
		
		TerrainPart temp00 = terrainPart[0,0];
		TerrainPart temp10 = terrainPart[1,0];
		TerrainPart temp20 = terrainPart[2,0];
		
		terrainPart[0,2].transform.position = terrainPart[0,1].transform.position;
		terrainPart[1,2].transform.position = terrainPart[1,1].transform.position;
		terrainPart[2,2].transform.position = terrainPart[2,1].transform.position;
		terrainPart[0,1].transform.position = terrainPart[0,0].transform.position;
		terrainPart[1,1].transform.position = terrainPart[1,0].transform.position;
		terrainPart[2,1].transform.position = terrainPart[2,0].transform.position;
		terrainPart[0,0].transform.position = pos00;
		terrainPart[1,0].transform.position = pos10;
		terrainPart[2,0].transform.position = pos20;
		
		terrainPart[0,0] = terrainPart[0,1];
		terrainPart[1,0] = terrainPart[1,1];
		terrainPart[2,0] = terrainPart[2,1];
		terrainPart[0,1] = terrainPart[0,2];
		terrainPart[1,1] = terrainPart[1,2];
		terrainPart[2,1] = terrainPart[2,2];
		terrainPart[0,2] = temp00;
		terrainPart[1,2] = temp10;
		terrainPart[2,2] = temp20;
		
		terrainPart[0,2].LoadTerrain(0,0,0.0f);
		terrainPart[1,2].LoadTerrain(1,0,1.0f);
		terrainPart[2,2].LoadTerrain(2,0,2.0f);

        if ( Level.ActiveLevel.ActiveAircraft.transform.parent == null )
		{
			ChangeAircraftPosition( new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x , Level.ActiveLevel.ActiveAircraft.transform.position.y , Level.ActiveLevel.ActiveAircraft.transform.position.z + latitudeHeight));
		}
		
		Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.CameraGroup.transform.position.x , Level.ActiveLevel.CameraGroup.transform.position.y , Level.ActiveLevel.CameraGroup.transform.position.z + latitudeHeight);
		
		foreach( Transform tr in Waypoints) 
		{
			tr.position = new Vector3(tr.position.x , tr.position.y , tr.position.z + latitudeHeight);
		}
		
		foreach( Transform tr in Airs) 
		{
			tr.position = new Vector3(tr.position.x , tr.position.y , tr.position.z  + latitudeHeight);
		}

        // The ocean map slides up one 16-pixel band.
        OceanMap.SetPixels(0, 16, 48, 32, OceanMap.GetPixels(0, 0, 48, 32));
		
		OceanMap.Apply();
		
		StartCoroutine( setNeighbors(3.0f));
		
	}
	
	void leftPolar()
	{
		// Same as upPolar, but mode returns to Mercator only at more than 15 degrees from
		// MapCenterLatitude, and the pole moves by +longitudeWidth.
		if(Mathf.Abs(MapCenterLatitude - CurrentLatitude) > 15)
		{
			Debug.Log(PoleHeading);
			Debug.Log(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			
			float ANGLE = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
			
			Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x , -ANGLE, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
			
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x - Level.ActiveLevel.CameraGroup.transform.position.x,
																				Level.ActiveLevel.CameraGroup.transform.position.y   ,	
			                                                                    Level.ActiveLevel.ActiveAircraft.transform.position.z - Level.ActiveLevel.CameraGroup.transform.position.z);	
			
			Level.ActiveLevel.CameraGroup.transform.RotateAround(Vector3.zero,Vector3.up,-ANGLE);
			
			
			LoadWorld(CurrentLatitude, CurrentLongitude);
			LoadTerrains(CurrentLatitude, CurrentLongitude);
			
			ChangeAircraftPosition( WorldPositionFromCoords( CurrentLatitude, CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y));
		}
		else
		{
		
			Loading = true;
			
			poloPosition = new Vector3(poloPosition.x + longitudeWidth , poloPosition.y, poloPosition.z);
			
			left();
		}
		
		if(Master.Replay)
		{
			Level.ActiveLevel.ResetCameraCinema();
		}
	}
	
	void leftMercator()
	{
			
			// West edge: below pxstartx 20 the window is rebuilt. There is no polar case here,
			// because columns wrap around the map.
			if(pxstartx < 20)
			{
				
				Debug.Log("RELOAD");
				
				LoadWorld(CurrentLatitude, CurrentLongitude);
				
				LoadTerrains(CurrentLatitude, CurrentLongitude);
			
				Vector3 pos = WorldPositionFromCoords( CurrentLatitude, CurrentLongitude);
				
				Level.ActiveLevel.CameraGroup.transform.position = new Vector3(pos.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x,
	                                                                              Level.ActiveLevel.CameraGroup.transform.position.y   ,	
	                                                                              pos.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
				
				ChangeAircraftPosition( new Vector3(pos.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, pos.z));
			}
			else
			{
				
				Loading = true;
				
				pxstartx-= 16;
				
				left();
				
			}
			
		
			if(Master.Replay)
			{
				Level.ActiveLevel.ResetCameraCinema();
			}
	
		
		
		
	}
	
	void left()
	{ pxoffsetx--;	
		//LEFT
		
		Debug.Log("LEFT");
		// Column 2 is recycled as the new low-x column 0 and its three parts reload as column 0;
		// aircraft, camera group, waypoints and Airs move by +longitudeWidth.
		Vector3 pos00 = terrainPart[0,0].transform.position;
		Vector3 pos10 = terrainPart[0,1].transform.position;
		Vector3 pos20 = terrainPart[0,2].transform.position;
		
		TerrainPart temp00 = terrainPart[2,0];
		TerrainPart temp10 = terrainPart[2,1];
		TerrainPart temp20 = terrainPart[2,2];
		
		terrainPart[0,0].transform.position = terrainPart[1,0].transform.position;
		terrainPart[0,1].transform.position = terrainPart[1,1].transform.position;
		terrainPart[0,2].transform.position = terrainPart[1,2].transform.position;
		terrainPart[1,0].transform.position = terrainPart[2,0].transform.position;
		terrainPart[1,1].transform.position = terrainPart[2,1].transform.position;
		terrainPart[1,2].transform.position = terrainPart[2,2].transform.position;
		terrainPart[2,0].transform.position = pos00;
		terrainPart[2,1].transform.position = pos10;
		terrainPart[2,2].transform.position = pos20;
		
		terrainPart[2,0] = terrainPart[1,0];
		terrainPart[2,1] = terrainPart[1,1];
		terrainPart[2,2] = terrainPart[1,2];
		terrainPart[1,0] = terrainPart[0,0];
		terrainPart[1,1] = terrainPart[0,1];
		terrainPart[1,2] = terrainPart[0,2];
		terrainPart[0,0] = temp00;
		terrainPart[0,1] = temp10;
		terrainPart[0,2] = temp20;
		
		terrainPart[0,2].LoadTerrain(0,0,0.0f);
		terrainPart[0,1].LoadTerrain(0,1,1.0f);
		terrainPart[0,0].LoadTerrain(0,2,2.0f);
			
		if(Level.ActiveLevel.ActiveAircraft.transform.parent == null)
		{
			ChangeAircraftPosition( new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x + longitudeWidth , Level.ActiveLevel.ActiveAircraft.transform.position.y , Level.ActiveLevel.ActiveAircraft.transform.position.z));
		}
		
		Level.ActiveLevel.CameraGroup.transform.position = new Vector3( Level.ActiveLevel.CameraGroup.transform.position.x + longitudeWidth , Level.ActiveLevel.CameraGroup.transform.position.y , Level.ActiveLevel.CameraGroup.transform.position.z);
		
		foreach( Transform tr in Waypoints) 
		{
			tr.position = new Vector3(tr.position.x + longitudeWidth , tr.position.y , tr.position.z);
		}
		
		foreach( Transform tr in Airs) 
		{
			tr.position = new Vector3(tr.position.x + longitudeWidth , tr.position.y , tr.position.z);
		}
		
		// The ocean map slides one 16-pixel column toward higher x.
		OceanMap.SetPixels(16, 0, 32, 48,  OceanMap.GetPixels(0,0,32,48));
	
		OceanMap.Apply();
		
		StartCoroutine( setNeighbors(3.0f));
		
	}
	
	void rightPolar()
	{
		// Same as leftPolar for the high-x edge; the pole moves by -longitudeWidth.
		if(Mathf.Abs(MapCenterLatitude - CurrentLatitude) > 15)
		{
			Debug.Log(PoleHeading);
			Debug.Log(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
			
			float ANGLE = PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y;
			
			Level.ActiveLevel.ActiveAircraft.transform.eulerAngles = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.x , -ANGLE, Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.z);
			
			Level.ActiveLevel.CameraGroup.transform.position = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x - Level.ActiveLevel.CameraGroup.transform.position.x,
																				Level.ActiveLevel.CameraGroup.transform.position.y   ,	
			                                                                    Level.ActiveLevel.ActiveAircraft.transform.position.z - Level.ActiveLevel.CameraGroup.transform.position.z);	
			
			Level.ActiveLevel.CameraGroup.transform.RotateAround(Vector3.zero,Vector3.up,-ANGLE);
			
			
			LoadWorld(CurrentLatitude, CurrentLongitude);
			LoadTerrains(CurrentLatitude, CurrentLongitude);
			
			ChangeAircraftPosition( WorldPositionFromCoords( CurrentLatitude, CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y));
		}
		else
		{
			
			Loading = true;
			
			poloPosition = new Vector3(poloPosition.x - longitudeWidth , poloPosition.y, poloPosition.z);
			
			right();
		}
		
		if(Master.Replay)
		{
			Level.ActiveLevel.ResetCameraCinema();
		}

	}
	
	void rightMercator()
	{
			// Mirror of leftMercator: above pxstartx 440 the window is rebuilt, and otherwise the
			// grid slides one part east.
			if(pxstartx > 440)
			{	
				Debug.Log("RELOAD");
				
				LoadWorld(CurrentLatitude, CurrentLongitude);
				
				LoadTerrains(CurrentLatitude, CurrentLongitude);
			
				Vector3 pos = WorldPositionFromCoords( CurrentLatitude, CurrentLongitude);
				
				Level.ActiveLevel.CameraGroup.transform.position = new Vector3(pos.x - Level.ActiveLevel.ActiveAircraft.transform.position.x + Level.ActiveLevel.CameraGroup.transform.position.x,
	                                                                              Level.ActiveLevel.CameraGroup.transform.position.y   ,	
	                                                                              pos.z - Level.ActiveLevel.ActiveAircraft.transform.position.z + Level.ActiveLevel.CameraGroup.transform.position.z);
				
				
				
				ChangeAircraftPosition( new Vector3(pos.x, Level.ActiveLevel.ActiveAircraft.transform.position.y, pos.z));
			}
			else
			{
				
				Loading = true;
				
				pxstartx+= 16;
				
				right();
				
			}
			
			if(Master.Replay)
			{
				Level.ActiveLevel.ResetCameraCinema();
			}
	}
	
	void right()
	{ pxoffsetx++;	
		//RIGHT
		
		Debug.Log("RIGHT");
		// Column 0 is recycled as the new high-x column 2; the scene moves by -longitudeWidth.
		Vector3 pos00 = terrainPart[2,0].transform.position;
		Vector3 pos10 = terrainPart[2,1].transform.position;
		Vector3 pos20 = terrainPart[2,2].transform.position;
		
		TerrainPart temp00 = terrainPart[0,0];
		TerrainPart temp10 = terrainPart[0,1];
		TerrainPart temp20 = terrainPart[0,2];
		
		terrainPart[2,0].transform.position = terrainPart[1,0].transform.position;
		terrainPart[2,1].transform.position = terrainPart[1,1].transform.position;
		terrainPart[2,2].transform.position = terrainPart[1,2].transform.position;
		terrainPart[1,0].transform.position = terrainPart[0,0].transform.position;
		terrainPart[1,1].transform.position = terrainPart[0,1].transform.position;
		terrainPart[1,2].transform.position = terrainPart[0,2].transform.position;
		terrainPart[0,0].transform.position = pos00;
		terrainPart[0,1].transform.position = pos10;
		terrainPart[0,2].transform.position = pos20;
		
		terrainPart[0,0] = terrainPart[1,0];
		terrainPart[0,1] = terrainPart[1,1];
		terrainPart[0,2] = terrainPart[1,2];
		terrainPart[1,0] = terrainPart[2,0];
		terrainPart[1,1] = terrainPart[2,1];
		terrainPart[1,2] = terrainPart[2,2];
		terrainPart[2,0] = temp00;
		terrainPart[2,1] = temp10;
		terrainPart[2,2] = temp20;
		
		terrainPart[2,2].LoadTerrain(2,0,0.0f);
		terrainPart[2,1].LoadTerrain(2,1,1.0f);
		terrainPart[2,0].LoadTerrain(2,2,2.0f);
			
		if(Level.ActiveLevel.ActiveAircraft.transform.parent == null)
		{
			ChangeAircraftPosition( new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x - longitudeWidth , Level.ActiveLevel.ActiveAircraft.transform.position.y , Level.ActiveLevel.ActiveAircraft.transform.position.z));
		}
		
		Level.ActiveLevel.CameraGroup.transform.position = new Vector3( Level.ActiveLevel.CameraGroup.transform.position.x - longitudeWidth , Level.ActiveLevel.CameraGroup.transform.position.y , Level.ActiveLevel.CameraGroup.transform.position.z);
		
		foreach( Transform tr in Waypoints) 
		{
			tr.position = new Vector3(tr.position.x - longitudeWidth , tr.position.y , tr.position.z);
		}
		
		foreach( Transform tr in Airs) 
		{
			tr.position = new Vector3(tr.position.x - longitudeWidth , tr.position.y , tr.position.z);
		}
		
		// The ocean map slides one 16-pixel column toward lower x.
		OceanMap.SetPixels(0, 0, 32, 48,  OceanMap.GetPixels(16,0,32,48));

		OceanMap.Apply();
		
		StartCoroutine( setNeighbors(3.0f));
	
	}
	
	protected void FixedUpdate()
	{
		if(!Polar)
		{
			
			if(!Master.Replay)
			{
				
			// Maps the aircraft to a map pixel. x from -longitudeWidth / 2 to longitudeWidth / 2
			// covers the central part's 16 pixels, which start at pxstartx + 16, so x = 0 gives
			// pixel quadroStartx + pxstartx + 24, the same origin WorldPositionFromCoords uses.
			CurrentLongitude = CalculateLongitudeFromPixel( quadroStartx + pxstartx + 16 + (Level.ActiveLevel.ActiveAircraft.transform.position.x + longitudeWidth / 2) / (longitudeWidth / 16));	
			CurrentLatitude = CalculateLatitudeFromPixel( quadroStarty + pxstarty + 16 + (Level.ActiveLevel.ActiveAircraft.transform.position.z + latitudeHeight / 2) / (latitudeHeight / 16));

			// The nested else-ifs allow at most one shift per physics step and test high z, low z,
			// high x and low x in that order, each 500 units past the central part's edge. Each
			// shift is also queued under its method name for the replay.
			if(!Loading)
			{
				if(Level.ActiveLevel.ActiveAircraft.transform.position.z > latitudeHeight / 2 + 500)
				{			
					upMercator();			
					AddPendingReplayEvents("upMercator");
				}
				else if(!Loading)
				if(Level.ActiveLevel.ActiveAircraft.transform.position.z < -latitudeHeight / 2 - 500)
				{			
					downMercator();
					AddPendingReplayEvents("downMercator");
				}
				else if(!Loading)
				if(Level.ActiveLevel.ActiveAircraft.transform.position.x > longitudeWidth / 2 + 500)
				{			
					rightMercator();					
					AddPendingReplayEvents("rightMercator");
				}
				else if(!Loading)
				if(Level.ActiveLevel.ActiveAircraft.transform.position.x < -longitudeWidth / 2 - 500)
				{			
					leftMercator();					
					AddPendingReplayEvents("leftMercator");
				}
			}
			}
		}
		else
		{
			if(!Master.Replay)
			{
				// trs points from the aircraft to the pole. The distance divided by 111656 is
				// subtracted from, or in the south added to, MapCenterLatitude, so LoadPolar at
				// latitude 80, with the pole 1116560 away, gives back 80.
				Vector3 trs = poloPosition - Level.ActiveLevel.ActiveAircraft.transform.position;
				
				if(MapCenterLatitude > 0)
				{
					CurrentLatitude = MapCenterLatitude - Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, poloPosition) / 111656f;
					PoleHeading = Mathf.Atan2( trs.x , trs.z) * Mathf.Rad2Deg;
				}
				else
				{
					CurrentLatitude = MapCenterLatitude + Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, poloPosition) / 111656f;
					PoleHeading = 180 + Mathf.Atan2( trs.x , trs.z) * Mathf.Rad2Deg;
				}
				// Longitude turns against the bearing: with polarStartLongitude 10 and PoleHeading
				// 30, Repeat(-20, 360) gives 340, and the step below turns that into -20.
				CurrentLongitude = Mathf.Repeat( polarStartLongitude - PoleHeading , 360f);
				
				if(CurrentLongitude > 180)
				{
					CurrentLongitude -= 360f;	
				}
				else if(CurrentLongitude < -180)
				{
					CurrentLongitude += 360f;	
				}
	
			// Polar shifts trigger right at the central part's edge, with no 500-unit margin.
			if(!Loading)
			{
				if(Level.ActiveLevel.ActiveAircraft.transform.position.z > latitudeHeight / 2)
				{
					upPolar();
					AddPendingReplayEvents("upPolar");
				}
				else if(!Loading)
				if(Level.ActiveLevel.ActiveAircraft.transform.position.z < -latitudeHeight / 2)
				{					
					downPolar();
					AddPendingReplayEvents("downPolar");
				}
				else if(!Loading)
				if(Level.ActiveLevel.ActiveAircraft.transform.position.x > longitudeWidth / 2)
				{
					rightPolar();
					AddPendingReplayEvents("rightPolar");
				}
				else if(!Loading)
				if(Level.ActiveLevel.ActiveAircraft.transform.position.x < -longitudeWidth / 2)
				{						
					leftPolar();
					AddPendingReplayEvents("leftPolar");
				}
			}		

			}		
		}
		
	}
	
	public TerrainPart GetTerrainPartOver(float worldPositionX , float worldPositionZ)
	{
		// Chooses the part by band: x below -longitudeWidth / 2 is column 0, below longitudeWidth
		// / 2 is column 1, and anything else is column 2; high z maps to row 0. A point exactly on
		// a boundary goes to the higher-x column and the higher-z row.
		int x = 0;
		int z = 0;
		
		if(worldPositionX < -longitudeWidth / 2)
		{
			x = 0;
		}
		else if(worldPositionX < longitudeWidth / 2)
		{
			x = 1;
		}
		else
		{
			x = 2;
		}
		
		if(worldPositionZ < -latitudeHeight / 2)
		{
			z = 2;
		}
		else if(worldPositionZ < latitudeHeight / 2)
		{
			z = 1;
		}
		else
		{
			z = 0;
		}
		
		return terrainPart[ x , z];
	}
	
	/// <summary>
	/// Removes the element.
	/// </summary>
	/// <param name='element'>
	/// Element.
	/// </param>
	public void RemoveElement(GameObject element)
	{
		// Drops the element from the list and destroys the Waypoints descendant that has the
		// element's name, if there is one.
		InstantiatedElements.Remove( element);
		Transform child = Master.FindInChildrens(Waypoints , element.name);
		if(child != null)
		UnityEngine.Object.Destroy(child.gameObject);
	}
	
	/// <summary>
	/// Worlds the position from coordinates.
	/// </summary>
	/// <returns>
	/// The position from coordinates.
	/// </returns>
	/// <param name='Latitude'>
	/// Latitude.
	/// </param>
	/// <param name='Longitude'>
	/// Longitude.
	/// </param>
	public Vector3 WorldPositionFromCoords(float Latitude, float Longitude)
	{	
		// In Mercator mode, the origin is pixel quadroStartx + pxstartx + 24, the middle of the
		// central part. Degrees of latitude become z at 111120 units each, and degrees of
		// longitude become x at that figure times the cosine of the origin's latitude, so a point
		// 0.01 degrees north of the origin gives z = 1111.2.
		if(!Polar)
		{
            float LongitudeStart = CalculateLongitudeFromPixel(quadroStartx + pxstartx + 24);

            float LatitudeStart = CalculateLatitudeFromPixel(quadroStarty + pxstarty + 24);

            float x = (Longitude - LongitudeStart) * (Mathf.Cos(Mathf.Abs(LatitudeStart * Mathf.Deg2Rad)) * 111120);
			
	        float z = (Latitude - LatitudeStart) * 111120;
			
	        float y = 0;
		
	        return new Vector3(x, y, z);
		}
		
		// In polar mode, the point lies (MapCenterLatitude - Latitude) * 111656 units from
		// poloPosition along the current PoleHeading; Longitude is not read.
		float _x = (MapCenterLatitude - Latitude) * 111656 * Mathf.Sin(-PoleHeading * Mathf.Deg2Rad);
					
	
		float _z = -(MapCenterLatitude - Latitude) * 111656 *  Mathf.Cos(-PoleHeading * Mathf.Deg2Rad);
		
		float _y = 0;
		
		return  poloPosition + new Vector3(_x, _y, _z);
	}

    /// <summary>
    /// Worlds the position from coordinates.
    /// </summary>
    /// <returns>
    /// The position from coordinates.
    /// </returns>
    /// <param name='Latitude'>
    /// Latitude.
    /// </param>
    /// <param name='Longitude'>
    /// Longitude.
    /// </param>
    /// <param name='Altitude'>
    /// Altitude.
    /// </param>
    public Vector3 WorldPositionFromCoords(float Latitude, float Longitude, float Altitude)
    {
        // Keeps x and z and puts Altitude into y.
        Vector3 pos = WorldPositionFromCoords(Latitude, Longitude);

        return new Vector3(pos.x, Altitude, pos.z);
    }

    /// <summary>
    /// Determines whether this instance is waypoint the specified Id.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is waypoint the specified Id; otherwise, <c>false</c>.
    /// </returns>
    /// <param name='Id'>
    /// If set to <c>true</c> identifier.
    /// </param>
    public bool IsWaypoint(string Id)
    {
      // True when a descendant of Waypoints has this name.
      Transform child = Master.FindInChildrens(Waypoints , Id);
	
      return child != null;
    }

    public override void InitReplay(ObjectFrame Frame)
    {
      // Rebuilds the recorded window: LoadWorld from the recorded coordinates, then the pixel
      // overload of LoadTerrains with the recorded offsets, so the grid matches the recording
      // instead of being snapped again. The frame must be an ObjectFrameRNavigator.
      ObjectFrameRNavigator objRNavigatorFrame = Frame as ObjectFrameRNavigator;

      CurrentLongitude = objRNavigatorFrame.CurrentLongitude;
      CurrentLatitude = objRNavigatorFrame.CurrentLatitude;

      LoadWorld(objRNavigatorFrame.CurrentLatitude , objRNavigatorFrame.CurrentLongitude);
      LoadTerrains(objRNavigatorFrame.pxstartx, objRNavigatorFrame.pxstarty);
    }

    public override void SetReplayFrame(ObjectFrame Frame)
    {
      // The coordinates are copied first, so any rebuild below uses the recorded position.
      ObjectFrameRNavigator objRNavigatorFrame = Frame as ObjectFrameRNavigator;

      CurrentLongitude = objRNavigatorFrame.CurrentLongitude;
      CurrentLatitude = objRNavigatorFrame.CurrentLatitude;

      // Contains is a substring test on the frame's event string. Shifts replay in this fixed
      // order rather than the order they were queued, and each name runs at most once per frame.
      if(objRNavigatorFrame.Events.Contains("upMercator")) 
      {
        upMercator();
      }
      if(objRNavigatorFrame.Events.Contains("downMercator")) 
      {
        downMercator();
      }
      if(objRNavigatorFrame.Events.Contains("rightMercator")) 
      {
        rightMercator();
      }
      if(objRNavigatorFrame.Events.Contains("leftMercator")) 
      {
        leftMercator();
      }
      if(objRNavigatorFrame.Events.Contains("upPolar")) 
      {
        upPolar();
      }
      if(objRNavigatorFrame.Events.Contains("downPolar")) 
      {
        downPolar();
      }
      if(objRNavigatorFrame.Events.Contains("rightPolar")) 
      {
        rightPolar();
      }
      if(objRNavigatorFrame.Events.Contains("leftPolar")) 
      {
        leftPolar();
      }
    }

    public override ObjectFrame RecordReplayFrame()
    {
      // Captures the coordinates, the pixel offsets and the queued shift names.
      ObjectFrameRNavigator objRNavigatorFrame = new ObjectFrameRNavigator();

      objRNavigatorFrame.CurrentLatitude = CurrentLatitude;
      objRNavigatorFrame.CurrentLongitude = CurrentLongitude;

      objRNavigatorFrame.pxstartx = pxstartx;
      objRNavigatorFrame.pxstarty = pxstarty;

      // Resetting the queue after handing it over puts each shift into exactly one frame.
      objRNavigatorFrame.Events = this.PendingReplayEvents; // svuoto le pendingEvents
      this.PendingReplayEvents = string.Empty;


      return objRNavigatorFrame;
    }
}
