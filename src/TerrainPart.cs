/*
 * Builds and rebuilds one tile of the terrain grid around the active RNavigator. It fills a 65x65
 * height array and a set of splat layers, copies shared edges from neighbouring tiles, and writes
 * everything into a terrain. It then paints splat weights, builds a 16x16 water map and places
 * airports for the tile's latitude and longitude range. InitTerrain must run first because it
 * calls Init and creates OceanMap. A load then runs Step1, Step1b, Step2, Step3 and
 * RefreshTerrainElements in that order, since each step reads what the previous one wrote.
 */
using System;
using System.Collections;
using KGFUtils.Settings;
using UnityEngine;

public class TerrainPart : MonoBehaviour
{
	private const int cityTiling = 3800;

	/// <summary>
	/// Standard-detail terrain object that is reused for every load; its TerrainData is resized in
	/// Init and overwritten by each non-HD load.
	/// </summary>
	public GameObject PartGOSD;

	/// <summary>
	/// Parent of this tile's clouds; InitTerrain destroys its children before scattering new ones.
	/// </summary>
	public Transform CloudsTransform;

	/// <summary>
	/// Parent of the airports placed by RefreshTerrainElements; Step1 clears it on every load.
	/// </summary>
	public Transform Elements;

	/// <summary>
	/// Heights indexed [row, column] in the 0..1 range that TerrainData.SetHeights takes; row 0 and
	/// row 64, and column 0 and column 64, are the edges that Step1 copies to and from neighbouring
	/// tiles.
	/// </summary>
	[HideInInspector]
	public float[,] Data = new float[65, 65];

	[HideInInspector]
	public Vector3 NextPosition = Vector3.zero;

	[HideInInspector]
	public Terrain PartTerrain;

	[HideInInspector]
	public TerrainData PartData;

	/// <summary>
	/// 16x16 map filled by LoadTerrainStep3; a red component marks samples deeper than -400.
	/// </summary>
	[HideInInspector]
	public Texture2D OceanMap;

	/// <summary>
	/// False while a load is in progress and true once Step1b has written heights; neighbouring
	/// tiles copy this tile's edges only when it is true.
	/// </summary>
	[HideInInspector]
	public bool ValidData;

	/// <summary>
	/// Set by Step1 when a ready-made TerrainData asset exists for the tile; it decides which
	/// terrain object is used and whether Step2 paints splat weights.
	/// </summary>
	[HideInInspector]
	public bool IsHD;

	protected RNavigator navigator;

	/// <summary>
	/// Terrain object created from the HD asset; a new one is created on each HD load and the
	/// previous one is destroyed.
	/// </summary>
	protected GameObject PartGOHD;

	protected Terrain PartTerrainSD;

	protected TerrainData PartDataSD;

	/// <summary>
	/// Name of the texture set last built for this tile; it starts empty, so the first
	/// standard-detail load always builds a set.
	/// </summary>
	protected string currentTerrainTexture = string.Empty;

	/// <summary>
	/// Static, so every TerrainPart shares one array; the layer order is base, forest, peak, city,
	/// or forest and peak in the polar set, and Step2 depends on that order.
	/// </summary>
	private static SplatPrototype[] splats;

	/// <summary>
	/// The shared splats array as this tile last built it in the standard-detail branch of Step1.
	/// </summary>
	private SplatPrototype[] builtSplats;

	/// <summary>
	/// Mercator projection from latitude to a pixel row. Worked example: at latitude 0 the log term
	/// is ln(1/1) = 0, so the result is 5376; rows increase toward the north.
	/// </summary>
	public float CalculatePixelFromLatitude(float lat)
	{
		return 5376f + 2607.5945f * Mathf.Log((1f + Mathf.Sin(lat * ((float)Math.PI / 180f))) / Mathf.Cos(lat * ((float)Math.PI / 180f)));
	}

	/// <summary>
	/// Inverse of CalculatePixelFromLatitude: asin(tanh(t)) undoes ln((1+sin)/cos), so pixel 5376
	/// gives latitude 0.
	/// </summary>
	public float CalculateLatitudeFromPixel(float y)
	{
		return Mathf.Asin((float)Math.Tanh((y - 5376.0) / 2607.5945150546850)) * 180f / (float)Math.PI;
	}

	/// <summary>
	/// Linear mapping over 2048*8 = 16384 pixels for 360 degrees: -180 gives 0 and 0 gives 8192.
	/// </summary>
	public float CalculatePixelFromLongitude(float lon)
	{
		return (180f + lon) / 360f * 2048f * 8f;
	}

	/// <summary>
	/// Inverse of CalculatePixelFromLongitude; pixel 8192 gives 0 degrees. The parameter is a
	/// column index despite its name.
	/// </summary>
	public float CalculateLongitudeFromPixel(float y)
	{
		return -180f + y / 2048f / 8f * 360f;
	}

	/// <summary>
	/// Caches the active navigator and sizes the standard-detail terrain to one tile's footprint;
	/// every other method reads navigator, so this must run first.
	/// </summary>
	public void Init()
	{
		navigator = RNavigator.ActiveNavigator;
		PartTerrainSD = PartGOSD.GetComponent<Terrain>();
		PartDataSD = PartTerrainSD.terrainData;
		PartDataSD.size = new Vector3(navigator.longitudeWidth, 9809.596f, navigator.latitudeHeight);
		PartTerrainSD.basemapDistance = 12000f;
	}

	/// <summary>
	/// Builds only two layers. The polar alphamap in Step2 has two channels and puts all weight on
	/// layer 1, the peak texture.
	/// </summary>
	private void InitTexturesPolar()
	{
		splats = new SplatPrototype[2];
		splats[0] = new SplatPrototype();
		splats[0].texture = (Texture2D)Resources.Load("Textures/artic_forest");
		splats[0].tileSize = new Vector2(5000f, 5000f);
		splats[1] = new SplatPrototype();
		splats[1].texture = (Texture2D)Resources.Load("Textures/peak");
		splats[1].tileSize = new Vector2(3000f, 3000f);
	}

	/// <summary>
	/// Builds four layers for the region name returned by the navigator; any name that matches no
	/// branch gets the europe set. Layer 3 is the city texture that Step2 weights by the Cities
	/// map's red channel.
	/// </summary>
	private void InitTextures(string textureOver)
	{
		splats = new SplatPrototype[4];
		if (textureOver == "desert")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/desert");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/desert_forest");
			splats[1].tileSize = new Vector2(5000f, 5000f);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/desert_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else if (textureOver == "oriental")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/oriental");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/oriental_forest");
			splats[1].tileSize = new Vector2(5000f, 5000f);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/oriental_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else if (textureOver == "artic")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/artic");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/artic_forest");
			splats[1].tileSize = new Vector2(5000f, 5000f);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/artic_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else if (textureOver == "forest")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/europe_forest");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/forest_forest");
			splats[1].tileSize = new Vector2(5000f, 5000f);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/forest_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/europe");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1] = new SplatPrototype();
			splats[1].texture = (Texture2D)Resources.Load("Textures/europe_forest");
			splats[1].tileSize = new Vector2(5000f, 5000f);
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/europe_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
	}

	/// <summary>
	/// Reuses the splats array taken from the HD asset in Step1. Layers 0, 2 and 3 are replaced,
	/// but layer 1 keeps its asset settings and only gets its texture swapped for the tile-specific
	/// image. The array must therefore already hold at least four entries. The image name uses the
	/// same pixel coordinates as the TerrainData asset.
	/// </summary>
	private void InitTexturesHD(string textureOver, int offsetx, int offsety)
	{
		if (textureOver == "desert")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/desert");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1].texture = (Texture2D)Resources.Load($"Textures/hd/terrain_{navigator.quadroStartx + navigator.pxstartx + offsetx * 16}_{navigator.quadroStarty + navigator.pxstarty + offsety * 16}");
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/desert_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else if (textureOver == "oriental")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/oriental");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1].texture = (Texture2D)Resources.Load($"Textures/hd/terrain_{navigator.quadroStartx + navigator.pxstartx + offsetx * 16}_{navigator.quadroStarty + navigator.pxstarty + offsety * 16}");
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/oriental_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else if (textureOver == "artic")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/artic");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1].texture = (Texture2D)Resources.Load($"Textures/hd/terrain_{navigator.quadroStartx + navigator.pxstartx + offsetx * 16}_{navigator.quadroStarty + navigator.pxstarty + offsety * 16}");
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/artic_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else if (textureOver == "forest")
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/europe_forest");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1].texture = (Texture2D)Resources.Load($"Textures/hd/terrain_{navigator.quadroStartx + navigator.pxstartx + offsetx * 16}_{navigator.quadroStarty + navigator.pxstarty + offsety * 16}");
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/forest_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
		else
		{
			splats[0] = new SplatPrototype();
			splats[0].texture = (Texture2D)Resources.Load("Textures/europe");
			splats[0].tileSize = new Vector2(5000f, 5000f);
			splats[1].texture = (Texture2D)Resources.Load($"Textures/hd/terrain_{navigator.quadroStartx + navigator.pxstartx + offsetx * 16}_{navigator.quadroStarty + navigator.pxstarty + offsety * 16}");
			splats[2] = new SplatPrototype();
			splats[2].texture = (Texture2D)Resources.Load("Textures/peak");
			splats[2].tileSize = new Vector2(3000f, 3000f);
			splats[3] = new SplatPrototype();
			splats[3].texture = (Texture2D)Resources.Load("Textures/europe_city");
			splats[3].tileSize = new Vector2(cityTiling, cityTiling);
		}
	}

	/// <summary>
	/// Prepares the tile: it creates the water map, runs Init, marks the data invalid and scatters
	/// new clouds for the active weather set.
	/// </summary>
	public void InitTerrain()
	{
		OceanMap = new Texture2D(16, 16, TextureFormat.RGB24, false, false);
		OceanMap.wrapMode = TextureWrapMode.Repeat;
		Init();
		ValidData = false;
		foreach (Transform child in CloudsTransform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		// Each setting takes effect only at or above its quality level. Random.Range with ints
		// excludes the maximum and the loop runs while i <= quantity, so min 3 and max 6 give 4 to
		// 6 clouds.
		foreach (CloudsSetting cloudsSetting in WeatherSet.ActiveWeatherSet.CloudsSettings)
		{
			if (QualitySettings.GetQualityLevel() >= cloudsSetting.ActiveFromQualityLevel)
			{
				for (int cloudsQuantity = UnityEngine.Random.Range(cloudsSetting.CloudsQuantityMin, cloudsSetting.CloudsQuantityMax), i = 0; i <= cloudsQuantity; i++)
				{
					float x = UnityEngine.Random.Range(0f, 1f) * navigator.longitudeWidth;
					float z = UnityEngine.Random.Range(0f, 1f) * navigator.latitudeHeight;
					// Each cloud is placed at a random point in the tile footprint.
					// Random.Range(100, 200) returns 100..199, so each cloud sits 701 to 800 units
					// above CloudsHeight.
					GameObject cloud = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/Cloud"), CloudsTransform.position + new Vector3(x, WeatherSet.ActiveWeatherSet.CloudsHeight - UnityEngine.Random.Range(100, 200) + 900f, z), Quaternion.identity);
					cloud.GetComponent<ParticleRenderer>().material = WeatherSet.ActiveWeatherSet.CloudsMaterial;
					cloud.transform.parent = CloudsTransform;
				}
			}
		}
	}

	/// <summary>
	/// Spreads a load over several frames; delay lets tiles that start together begin at different
	/// times.
	/// </summary>
	public void LoadTerrain(int offsetx, int offsety, float delay)
	{
		StartCoroutine(loadTerrain(offsetx, offsety, delay));
	}

	/// <summary>
	/// Both terrain objects are hidden and ValidData cleared before the wait, so neighbours do not
	/// copy edges from stale heights. The 0.1 s pauses split the work across frames while keeping
	/// the required step order.
	/// </summary>
	private IEnumerator loadTerrain(int offsetx, int offsety, float delay)
	{
		var terraindata = (TerrainData)null;
		ValidData = false;
		PartGOSD.SetActive(value: false);
		if (PartGOHD != null)
		{
			PartGOHD.SetActive(value: false);
		}
		yield return new WaitForSeconds(delay);
		terraindata = LoadTerrainStep1(offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		LoadTerrainStep1b(terraindata, offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		LoadTerrainStep2(offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		LoadTerrainStep3(offsetx, offsety);
		yield return new WaitForSeconds(0.1f);
		RefreshTerrainElements(offsetx, offsety);
	}

	/// <summary>
	/// Runs the same steps in one call. Unlike the coroutine, it neither clears ValidData nor hides
	/// the standard-detail terrain first.
	/// </summary>
	public void LoadTerrain(int offsetx, int offsety)
	{
		var terraindata = (TerrainData)null;
		if (PartGOHD != null)
		{
			PartGOHD.SetActive(value: false);
		}
		terraindata = LoadTerrainStep1(offsetx, offsety);
		LoadTerrainStep1b(terraindata, offsetx, offsety);
		LoadTerrainStep2(offsetx, offsety);
		LoadTerrainStep3(offsetx, offsety);
		RefreshTerrainElements(offsetx, offsety);
	}

	/// <summary>
	/// Fills Data and splats for the tile and returns the HD TerrainData, or null when no such
	/// asset exists. The tile covers 16 source pixels per offset step on each axis, so offsetx 2
	/// starts 32 pixels after pxstartx.
	/// </summary>
	public TerrainData LoadTerrainStep1(int offsetx, int offsety)
	{
		var result = (TerrainData)null;
		if (!navigator.Polar)
		{
			IsHD = false;
			result = (TerrainData)Resources.Load($"world/hd/terraindata_{navigator.quadroStartx + navigator.pxstartx + offsetx * 16}_{navigator.quadroStarty + navigator.pxstarty + offsety * 16}");
			IsHD = result != null;
			if (!IsHD)
			{
				// The 18x18 block starts one pixel before the tile, giving the 16-pixel tile one
				// extra pixel on each side for ResizeBicubic to turn into 65x65 heights.
				var tex = new Texture2D(18, 18, TextureFormat.RGB24, false, false);
				tex.SetPixels(navigator.World.GetPixels(navigator.pxstartx + offsetx * 16 - 1, navigator.pxstarty + offsety * 16 - 1, 18, 18));
				Data = ResizeBicubic.Resize(tex, navigator.Noise, navigator.Cities, navigator.pxstartx + offsetx * 16 - 1, navigator.pxstarty + offsety * 16 - 1);
				UnityEngine.Object.Destroy(tex);
			}
			else
			{
				// The asset is resized to the same footprint as the standard-detail terrain so
				// that heights and positions match across tiles.
				result.size = new Vector3(navigator.longitudeWidth, 9809.596f, navigator.latitudeHeight);
				Data = result.GetHeights(0, 0, 65, 65);
			}
		}
		else
		{
			IsHD = false;
			// The polar case ignores the offsets and builds heights from the alpha channel of
			// navigator.ext. Pixel row i is written to Data column i, which transposes the image.
			Color[] pixels = navigator.ext.GetPixels(0, 0, 65, 65);
			for (var i = 0; i < 65; i++)
			{
				for (var j = 0; j < 65; j++)
				{
					// Example: at |latitude| 80, (80-75)/10 = 0.5 is clamped to 0.2; at 76 the
					// result is 0.1, and below 75 it becomes negative.
					var baseHeight = Mathf.Min(0.2f, (Mathf.Abs(navigator.CurrentLatitude) - 75f) / 10f);
					Data[j, i] = baseHeight + pixels[i * 65 + j].a * 0.5f;
				}
			}
		}
		if (IsHD)
		{
			// For HD tiles the layer offsets are not wrapped, unlike the standard-detail branch
			// below.
			currentTerrainTexture = navigator.GetTerrainTextureOver(navigator.pxstartx + offsetx * 16, navigator.pxstarty + offsety * 16);
			splats = result.splatPrototypes;
			InitTexturesHD(currentTerrainTexture, offsetx, offsety);
			splats[0].tileOffset = new Vector2(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety));
			splats[2].tileOffset = new Vector2(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety));
			splats[3].tileOffset = new Vector2(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety));
		}
		else
		{
			var terrainTextureOver = navigator.GetTerrainTextureOver(navigator.pxstartx + offsetx * 16, navigator.pxstarty + offsety * 16);
			// Layers are rebuilt when the region name changes or the shared array is no longer the
			// one this tile built. tileOffset values are still recomputed every load.
			if (currentTerrainTexture != terrainTextureOver || splats != builtSplats)
			{
				currentTerrainTexture = terrainTextureOver;
				if (currentTerrainTexture == "polar")
				{
					InitTexturesPolar();
				}
				else
				{
					InitTextures(currentTerrainTexture);
				}
				builtSplats = splats;
			}
			if (currentTerrainTexture == "polar")
			{
				// Mathf.Repeat keeps the offset within one tile period. Example: a product of
				// 12000 with a 5000 period gives an offset of 2000, so the texture continues
				// across tile borders.
				splats[0].tileOffset = new Vector2(Mathf.Repeat(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), 5000f), Mathf.Repeat(navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety), 5000f));
				splats[1].tileOffset = new Vector2(Mathf.Repeat(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), 3000f), Mathf.Repeat(navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety), 3000f));
			}
			else
			{
				splats[0].tileOffset = new Vector2(Mathf.Repeat(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), 5000f), Mathf.Repeat(navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety), 5000f));
				splats[1].tileOffset = new Vector2(Mathf.Repeat(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), 5000f), Mathf.Repeat(navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety), 5000f));
				splats[2].tileOffset = new Vector2(Mathf.Repeat(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), 3000f), Mathf.Repeat(navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety), 3000f));
				splats[3].tileOffset = new Vector2(Mathf.Repeat(navigator.longitudeWidth * (float)(offsetx + navigator.pxoffsetx), cityTiling), Mathf.Repeat(navigator.latitudeHeight * (float)(offsety + navigator.pxoffsety), cityTiling));
			}
		}
		// Clears the previous load's airports: each one is unregistered under its object name,
		// which RefreshTerrainElements set to the airport ident, dropped from the navigator's list
		// and destroyed. Unity destroys objects at the end of the frame, so the loop over children
		// is not disturbed.
		foreach (Transform element in Elements)
		{
			NavigationManager.RemoveAirport(element.gameObject.name);
			navigator.InstantiatedElements.Remove(element.gameObject);
			UnityEngine.Object.Destroy(element.gameObject);
		}
		// Edge copying: the lookups in this method read navigator.terrainPart as [offsetx, 2 -
		// offsety]. Column 64 takes the next tile's column 0, and column 0 takes the previous
		// tile's column 64. Row 0 takes row 64 of the tile at offsety - 1, and row 64 takes row 0
		// of the tile at offsety + 1. Only neighbours with ValidData are copied, so the tile
		// loaded later adopts the earlier tile's edge.
		if (offsetx == 0 && offsety == 2)
		{
			if (navigator.terrainPart[1, 0].ValidData)
			{
				for (var k = 0; k < 65; k++)
				{
					Data[k, 64] = navigator.terrainPart[1, 0].Data[k, 0];
				}
			}
			if (navigator.terrainPart[0, 1].ValidData)
			{
				for (var l = 0; l < 65; l++)
				{
					Data[0, l] = navigator.terrainPart[0, 1].Data[64, l];
				}
			}
		}
		else if (offsetx == 1 && offsety == 2)
		{
			if (navigator.terrainPart[0, 0].ValidData)
			{
				for (var m = 0; m < 65; m++)
				{
					Data[m, 0] = navigator.terrainPart[0, 0].Data[m, 64];
				}
			}
			if (navigator.terrainPart[1, 1].ValidData)
			{
				for (var n = 0; n < 65; n++)
				{
					Data[0, n] = navigator.terrainPart[1, 1].Data[64, n];
				}
			}
			if (navigator.terrainPart[2, 0].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 64] = navigator.terrainPart[2, 0].Data[i, 0];
				}
			}
		}
		else if (offsetx == 2 && offsety == 2)
		{
			if (navigator.terrainPart[1, 0].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 0] = navigator.terrainPart[1, 0].Data[i, 64];
				}
			}
			if (navigator.terrainPart[2, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[0, i] = navigator.terrainPart[2, 1].Data[64, i];
				}
			}
		}
		if (offsetx == 0 && offsety == 1)
		{
			if (navigator.terrainPart[1, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 64] = navigator.terrainPart[1, 1].Data[i, 0];
				}
			}
			if (navigator.terrainPart[0, 2].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[0, i] = navigator.terrainPart[0, 2].Data[64, i];
				}
			}
			if (navigator.terrainPart[0, 0].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[64, i] = navigator.terrainPart[0, 0].Data[0, i];
				}
			}
		}
		else if (offsetx == 1 && offsety == 1)
		{
			if (navigator.terrainPart[0, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 0] = navigator.terrainPart[0, 1].Data[i, 64];
				}
			}
			if (navigator.terrainPart[1, 2].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[0, i] = navigator.terrainPart[1, 2].Data[64, i];
				}
			}
			if (navigator.terrainPart[2, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 64] = navigator.terrainPart[2, 1].Data[i, 0];
				}
			}
			if (navigator.terrainPart[1, 0].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[64, i] = navigator.terrainPart[1, 0].Data[0, i];
				}
			}
		}
		else if (offsetx == 2 && offsety == 1)
		{
			if (navigator.terrainPart[1, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 0] = navigator.terrainPart[1, 1].Data[i, 64];
				}
			}
			if (navigator.terrainPart[2, 2].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[0, i] = navigator.terrainPart[2, 2].Data[64, i];
				}
			}
			if (navigator.terrainPart[2, 0].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[64, i] = navigator.terrainPart[2, 0].Data[0, i];
				}
			}
		}
		if (offsetx == 0 && offsety == 0)
		{
			if (navigator.terrainPart[1, 2].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 64] = navigator.terrainPart[1, 2].Data[i, 0];
				}
			}
			if (navigator.terrainPart[0, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[64, i] = navigator.terrainPart[0, 1].Data[0, i];
				}
			}
		}
		else if (offsetx == 1 && offsety == 0)
		{
			if (navigator.terrainPart[0, 2].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 0] = navigator.terrainPart[0, 2].Data[i, 64];
				}
			}
			if (navigator.terrainPart[2, 2].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 64] = navigator.terrainPart[2, 2].Data[i, 0];
				}
			}
			if (navigator.terrainPart[1, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[64, i] = navigator.terrainPart[1, 1].Data[0, i];
				}
			}
		}
		else if (offsetx == 2 && offsety == 0)
		{
			if (navigator.terrainPart[1, 2].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[i, 0] = navigator.terrainPart[1, 2].Data[i, 64];
				}
			}
			if (navigator.terrainPart[2, 1].ValidData)
			{
				for (var i = 0; i < 65; i++)
				{
					Data[64, i] = navigator.terrainPart[2, 1].Data[0, i];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Applies Data and splats. Standard-detail tiles reuse the persistent SD terrain. HD tiles
	/// hide it and create a new terrain object from the asset under this transform. Both paths set
	/// PartTerrain and PartData, which every later step reads.
	/// </summary>
	public void LoadTerrainStep1b(TerrainData terraindata, int offsetx, int offsety)
	{
		if (!IsHD)
		{
			PartDataSD.SetHeights(0, 0, Data);
			PartDataSD.splatPrototypes = splats;
			PartGOSD.SetActive(value: true);
			PartTerrain = PartTerrainSD;
			PartData = PartDataSD;
		}
		else
		{
			PartGOSD.SetActive(value: false);
			// Heights are written into the loaded asset after edge matching, so the HD terrain
			// also shares edges with its neighbours.
			terraindata.SetHeights(0, 0, Data);
			terraindata.splatPrototypes = splats;
			if (PartGOHD != null)
			{
				UnityEngine.Object.Destroy(PartGOHD);
			}
			PartGOHD = Terrain.CreateTerrainGameObject(terraindata);
			PartGOHD.transform.parent = base.transform;
			PartGOHD.transform.localPosition = Vector3.zero;
			PartGOHD.layer = 15;
			PartTerrain = PartGOHD.GetComponent<Terrain>();
			PartTerrain.treeBillboardDistance = 0f;
			PartTerrain.treeDistance = QualitySet.TreeDistance;
			PartTerrain.treeMaximumFullLODCount = 500;
			PartTerrain.basemapDistance = 12000f;
			PartData = terraindata;
		}
		// Set last, so neighbours copy edges only once the heights are in the terrain.
		ValidData = true;
	}

	/// <summary>
	/// Paints splat weights for standard-detail tiles only; HD tiles keep the alphamaps stored in
	/// their asset. The channel count, 4 or 2, must match the splat set built in Step1.
	/// </summary>
	public void LoadTerrainStep2(int offsetx, int offsety)
	{
		if (!IsHD)
		{
			float[,,] map;
			if (!navigator.Polar)
			{
				map = new float[PartData.alphamapWidth, PartData.alphamapHeight, 4];
				for (var i = 0; i < PartData.alphamapHeight; i++)
				{
					for (var j = 0; j < PartData.alphamapWidth; j++)
					{
						var v = ((float)j + 0.5f) / (float)PartData.alphamapWidth;
						var u = ((float)i + 0.5f) / (float)PartData.alphamapHeight;
						// The Cities map is sampled bilinearly at the texel's position in source
						// pixels, divided by 512. Red is the city weight; blue pushes the height
						// upward below.
						var pixelBilinear = navigator.Cities.GetPixelBilinear((navigator.pxstartx + offsetx * 16 + 16f * u) / 512f, (navigator.pxstarty + offsety * 16 + 16f * v) / 512f);
						float cityAmount = pixelBilinear.r;
						var height = PartData.GetInterpolatedHeight(u, v) - 1000f;
						if (pixelBilinear.b > cityAmount)
						{
							// Example: height 200 with blue 0.8 and red 0.1 gives 200 +
							// (4001-200)*0.8 = 3240.8, which falls in the peak band and is
							// weighted 0.9 peak and 0.1 city.
							height = Mathf.Lerp(height, 4001f, pixelBilinear.b);
						}
						// Every band's weights sum to 1. Heights under 150 are pure peak texture
						// with no city weight; from 150 the city weight takes its share. Example:
						// height 500 with red 0.3 gives base 0.7 and city 0.3.
						if (height < 150f)
						{
							map[j, i, 0] = 0f;
							map[j, i, 1] = 0f;
							map[j, i, 2] = 1f;
							map[j, i, 3] = 0f;
						}
						else if (height >= 150f && height < 1000f)
						{
							map[j, i, 0] = 1f - cityAmount;
							map[j, i, 1] = 0f;
							map[j, i, 2] = 0f;
							map[j, i, 3] = cityAmount;
						}
						else if (height >= 1000f && height < 2000f)
						{
							map[j, i, 0] = 0f;
							map[j, i, 1] = 1f - cityAmount;
							map[j, i, 2] = 0f;
							map[j, i, 3] = cityAmount;
						}
						else if (height >= 2000f)
						{
							map[j, i, 0] = 0f;
							map[j, i, 1] = 0f;
							map[j, i, 2] = 1f - cityAmount;
							map[j, i, 3] = cityAmount;
						}
					}
				}
			}
			else
			{
				// The polar map puts full weight on layer 1, the peak texture of the polar set.
				map = new float[PartData.alphamapWidth, PartData.alphamapHeight, 2];
				for (var k = 0; k < PartData.alphamapHeight; k++)
				{
					for (var l = 0; l < PartData.alphamapWidth; l++)
					{
						map[l, k, 0] = 0f;
						map[l, k, 1] = 1f;
					}
				}
			}
			PartData.SetAlphamaps(0, 0, map);
		}
	}

	/// <summary>
	/// Samples heights every 4th alphamap texel to fill the 16 by 16 water map. This requires at
	/// least 61 texels per axis and must run after Step1b, because it reads PartData.
	/// </summary>
	public void LoadTerrainStep3(int offsetx, int offsety)
	{
		var colors = new Color[256];
		for (var i = 0; i < 16; i++)
		{
			for (var j = 0; j < 16; j++)
			{
				var v = ((float)(j * 4) + 0.5f) / (float)PartData.alphamapWidth;
				var u = ((float)(i * 4) + 0.5f) / (float)PartData.alphamapHeight;
				var height = PartData.GetInterpolatedHeight(u, v) - 1000f;
				// Only heights below -400 add red, giving magenta. Every other height, including
				// the -400 to 50 band, is written as pure blue.
				if (height < 50f && height >= -400f)
				{
					colors[j * 16 + i] = new Color(0f, 0f, 1f);
				}
				else if (height < -400f)
				{
					colors[j * 16 + i] = new Color(1f, 0f, 1f);
				}
				else
				{
					colors[j * 16 + i] = new Color(0f, 0f, 1f);
				}
			}
		}
		// The array is filled row by row: index j*16+i puts the vertical sample j in row j and i
		// in column i. Apply uploads the pixels so that readers see the new map.
		OceanMap.SetPixels(colors);
		OceanMap.Apply();
	}

	/// <summary>
	/// Places the tile's airports on the terrain set in Step1b. Polar tiles get no airports and no
	/// NavigationManager refresh.
	/// </summary>
	public void RefreshTerrainElements(int offsetx, int offsety)
	{
		if (!navigator.Polar)
		{
			// The tile covers 16 pixels on each axis. Latitude increases with the pixel row, so
			// min is below max and the strict comparisons leave out airports that lie exactly on a
			// boundary.
			var minLongitude = CalculateLongitudeFromPixel(navigator.quadroStartx + navigator.pxstartx + offsetx * 16);
			var maxLongitude = CalculateLongitudeFromPixel(navigator.quadroStartx + navigator.pxstartx + offsetx * 16 + 16);
			var minLatitude = CalculateLatitudeFromPixel(navigator.quadroStarty + navigator.pxstarty + offsety * 16);
			var maxLatitude = CalculateLatitudeFromPixel(navigator.quadroStarty + navigator.pxstarty + offsety * 16 + 16);
			foreach (var airport in navigator.Airports)
			{
				if (airport.Latitude > minLatitude && airport.Latitude < maxLatitude && airport.Longitude > minLongitude && airport.Longitude < maxLongitude)
				{
					// The position inside the tile is linear in degrees. Example: an airport
					// halfway between minLongitude and maxLongitude gets x = 0.5 * longitudeWidth.
					var x = (airport.Longitude - minLongitude) / (maxLongitude - minLongitude) * navigator.longitudeWidth;
					var z = (airport.Latitude - minLatitude) / (maxLatitude - minLatitude) * navigator.latitudeHeight;
					// Height is sampled at the model's offset point. Example: a sample of 1003
					// gives 3; base type "0" adds 5 to make 8, and y = max(5, 8) + 5 = 13. A
					// sample of 900 becomes -100 and is replaced by 5.
					var height = PartTerrain.SampleHeight(new Vector3(base.transform.position.x + x + airport.Offset.x, 0f, base.transform.position.z + z + airport.Offset.z)) - 1000f;
					if (height < 0f)
					{
						height = 5f;
					}
					if (airport.BaseType.Equals("0") || airport.BaseType.Equals("1") || airport.BaseType.Equals("2") || airport.BaseType.Equals("3"))
					{
						height += 5f;
					}
					var position = new Vector3(base.transform.position.x + x, Mathf.Max(5f, height) + 5f, base.transform.position.z + z);
					var airportObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Elements/Airports/airport"), position, Quaternion.identity);
					airportObject.transform.parent = Elements;
					// The object name is the ident; Step1 uses it to unregister the airport before
					// destroying it.
					airportObject.name = airport.Ident;
					var airportModel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load($"Elements/Airports/airport{airport.BaseType}"), airportObject.transform.position + airport.Offset, Quaternion.identity);
					airportModel.transform.parent = airportObject.transform;
					airportModel.transform.localEulerAngles = new Vector3(0f, airport.Heading, 0f);
					for (var i = 0; i < airport.Runways.Count; i++)
					{
						var world_runway = airport.Runways[i];
						// Runways come from Level.LevelCache keyed by name and are parented under
						// the airport; the displacement sequence numbers runways from 1.
						var runwayObject = Level.LevelCache.GetInstance(world_runway.Name, $"Elements/Runways/{world_runway.Name}", airportObject.transform.position + world_runway.Offset, Quaternion.identity);
						runwayObject.SetActive(value: true);
						runwayObject.GetComponent<AntiZFightingLevel>().runwayDisplacementSequence = i + 1;
						runwayObject.transform.parent = airportObject.transform;
						runwayObject.transform.localEulerAngles = new Vector3(0f, world_runway.Heading, 0f);
						Master.FindGO(runwayObject, "platform").renderer.enabled = world_runway.Platform;
						if (world_runway.Type == "1")
						{
							// Example: with 3 runways, a type "1" runway lowers its taxiroad and
							// platform by (3-1)*0.02 = 0.04 units.
							Master.FindGO(runwayObject, "taxiroad").transform.localPosition -= (float)(airport.Runways.Count - 1) * 0.02f * Vector3.up;
							Master.FindGO(runwayObject, "platform").transform.localPosition -= (float)(airport.Runways.Count - 1) * 0.02f * Vector3.up;
						}
						if (world_runway.Type == "2" || world_runway.Type == "T")
						{
							var taxiroad = Master.FindGO(runwayObject, "taxiroad");
							if (taxiroad != null)
							{
								taxiroad.SetActive(value: false);
							}
						}
						// Only the first runway keeps its TakeoffTag.
						if (i > 0)
						{
							var takeoffTag = Master.FindGO(runwayObject, "TakeoffTag");
							takeoffTag.SetActive(value: false);
						}
						var leIdent = Master.FindGO(runwayObject, "le_ident");
						if (leIdent != null)
						{
							leIdent.GetComponent<TextMesh>().text = world_runway.LEIdent;
							// The key joins ident, runway index and end ident. Example: ident X,
							// index 0 and end 27 give "X027".
							NavigationManager.AddRunway(airport.Ident, world_runway.LEIdent, $"{airport.Ident}{i}{world_runway.LEIdent}", $"Runway {world_runway.LEIdent}\n{airport.Ident}", leIdent.transform);
							foreach (var world_LevelElement in Level.ActiveLevel.worldLevelElements)
							{
								// Elements on the low-numbered end match on runway index and ident
								// with reverse false. A permanent element is created only if Airs
								// has no child with its id, so reloading the tile does not
								// duplicate it.
								if (i == world_LevelElement.runway && world_LevelElement.ident.Equals(airport.Ident) && !world_LevelElement.reverse && (!world_LevelElement.isPermanentElement || (world_LevelElement.isPermanentElement && RNavigator.ActiveNavigator.Airs.Find(world_LevelElement.id) == null)))
								{
									var levelElement = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(world_LevelElement.resourcePath));
									levelElement.transform.parent = leIdent.transform;
									levelElement.transform.localPosition = world_LevelElement.localPosition;
									levelElement.transform.localEulerAngles = world_LevelElement.localEuler;
									if (world_LevelElement.noAntiZFighting)
									{
										// Assigning transform.parent keeps the world pose, so the
										// element stays at the spot set under the ident while its
										// parent changes. The permanent case moves it under Airs,
										// where clearing Elements does not destroy it.
										levelElement.transform.parent = leIdent.transform.parent.parent;
									}
									if (world_LevelElement.isPermanentElement)
									{
										levelElement.transform.parent = RNavigator.ActiveNavigator.Airs;
									}
									if (world_LevelElement.id != null)
									{
										levelElement.name = world_LevelElement.id;
									}
								}
							}
						}
						var heIdent = Master.FindGO(runwayObject, "he_ident");
						if (heIdent != null)
						{
							heIdent.GetComponent<TextMesh>().text = world_runway.HEIdent;
							NavigationManager.AddRunway(airport.Ident, world_runway.HEIdent, $"{airport.Ident}{i}{world_runway.HEIdent}", $"Runway {world_runway.HEIdent}\n{airport.Ident}", heIdent.transform);
							foreach (var world_LevelElement2 in Level.ActiveLevel.worldLevelElements)
							{
								// Elements on the high-numbered end match with reverse true;
								// otherwise the rules are the same as for the low-numbered end.
								if (i == world_LevelElement2.runway && world_LevelElement2.ident.Equals(airport.Ident) && world_LevelElement2.reverse && (!world_LevelElement2.isPermanentElement || (world_LevelElement2.isPermanentElement && RNavigator.ActiveNavigator.Airs.Find(world_LevelElement2.id) == null)))
								{
									var levelElement = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(world_LevelElement2.resourcePath));
									levelElement.transform.parent = heIdent.transform;
									levelElement.transform.localPosition = world_LevelElement2.localPosition;
									levelElement.transform.localEulerAngles = world_LevelElement2.localEuler;
									if (world_LevelElement2.noAntiZFighting)
									{
										levelElement.transform.parent = heIdent.transform.parent.parent;
									}
									if (world_LevelElement2.isPermanentElement)
									{
										levelElement.transform.parent = RNavigator.ActiveNavigator.Airs;
									}
									if (world_LevelElement2.id != null)
									{
										levelElement.name = world_LevelElement2.id;
									}
								}
							}
						}
						// Runway lights are created only when the active weather set enables them.
						if (WeatherSet.ActiveWeatherSet.Lights)
						{
							var lights = (GameObject)UnityEngine.Object.Instantiate(Resources.Load($"Elements/Runways/{world_runway.Name}lights"), airportObject.transform.position + world_runway.Offset, Quaternion.identity);
							lights.transform.parent = runwayObject.transform;
							lights.transform.localEulerAngles = Vector3.zero;
						}
						if (i == 0)
						{
							// The first runway becomes the distance reference for the airport's
							// AntiZFighting.
							airportObject.GetComponent<AntiZFighting>().referenceForDistance = runwayObject.transform;
						}
					}
					using var enumerator = airport.Buildings.GetEnumerator();
					while (enumerator.MoveNext())
					{
						var world_building = enumerator.Current;
						// When forceMemoryRelease is set, buildings whose names start with hangar,
						// controltower, terminal or skyscraper are skipped; every other building
						// is always placed.
						if (!QualitySet.forceMemoryRelease || (!world_building.Name.StartsWith("hangar") && !world_building.Name.StartsWith("controltower") && !world_building.Name.StartsWith("terminal") && !world_building.Name.StartsWith("skyscraper")))
						{
							var buildingPosition = airportObject.transform.position + world_building.Offset;
							var buildingObject = Level.LevelCache.GetInstance(world_building.Name, $"Elements/Buildings/{world_building.Name}", buildingPosition, Quaternion.identity);
							buildingObject.transform.parent = airportObject.transform;
							buildingObject.transform.localEulerAngles = new Vector3(0f, world_building.Heading, 0f);
							buildingObject.SetActive(value: true);
						}
					}
					// The navigator's list lets Step1 find and remove this airport on the next
					// load.
					navigator.InstantiatedElements.Add(airportObject);
				}
			}
			// Runs once, after all airports in the tile have been registered.
			NavigationManager.Refresh();
		}
	}
}
