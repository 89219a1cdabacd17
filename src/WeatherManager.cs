/*
 * Turns a weather template image into a five-colour risk map and, on a timer, sets targetRisk from
 * the map pixel under the aircraft. initFromWheaterTemplate must run first, because the index it
 * stores decides whether UpdateEvery samples the map at all.
 */
using UnityEngine;

public class WeatherManager : UpdateEveryBase
{
	public Texture2D meteoTexture;

	public float targetRisk;
	public float downForce = 25000;

	private Color empty = new Color (0, 0, 0, 0);

	private int weatherTemplateIndex = -1;


	private void Awake()
	{
	}

	public void initFromWheaterTemplate(int index)
	{
		weatherTemplateIndex = index;

		if (index == 0) // clear
		{
			// A new array is all transparent black, which equals empty, so a clear map always
			// reads as zero risk.
			Color[] clean = new Color[256 * 256];
			meteoTexture.SetPixels(clean);
			meteoTexture.Apply();
		}
		else
		{ 
		// The index is written with two digits, so 3 loads WeatherTemplate03. The loaded copy is
		// destroyed once its pixels are mapped.
		Texture2D wheaterTemplate = (Texture2D)Instantiate(Resources.Load("WeatherTemplate/WeatherTemplate" + index.ToString("00")));

		Color[] original = wheaterTemplate.GetPixels();
		Color[] mapped = new Color[original.Length];
		for (int i = 0; i < original.Length; i++)
		{	
			Color c = original[i];

			// Alpha is cut into bands of 0.2. For example, alpha 0.5 maps to yellow and alpha 0.85
			// to magenta.
			if (c.a < 0.2f)
			{
				mapped[i] = empty;
			}
			else if (c.a < 0.4f)
			{
			    mapped[i] = Color.green;
			}
			else if (c.a < 0.6f)
			{
			    mapped[i] = Color.yellow;
			}
			else if (c.a < 0.8f)
			{
			    mapped[i] = Color.red;
			}
			else
			{
			    mapped[i] = Color.magenta;
			}

		}
		meteoTexture.SetPixels(mapped);
		meteoTexture.Apply();
		Destroy(wheaterTemplate);
		}
	}

	protected override void UpdateEvery()
	{
		// Template 0 switches the timer off. The value -1, left when no template was set, only
		// skips sampling.
		if (weatherTemplateIndex == 0)
		{
			enabled = false;
		} 

		if (weatherTemplateIndex < 1)
			return;


		if (!StateManager.ActiveStateManager.MissionNavigationState.isILSAvailable)
			return;

		Vector3 position3d = Level.ActiveLevel.ActiveAircraft.transform.position;
		if (NavigationManager.WeatherCenterReference == null) 
		{
			targetRisk = 0;
			return;
		}
		Vector3 localPostion = NavigationManager.WeatherCenterReference.InverseTransformPoint(position3d);

		// 33336 local units span the 256 pixels, with the reference point at pixel 128. A local x
		// of 0 gives pixel 128, and 16668 gives 256, which falls outside the map and yields zero
		// risk.
		int x = (int)((localPostion.x / 33336f * 256) + 128);
		int y = (int)((localPostion.y / 33336f * 256) + 128);


		if (x >= 0 && x <= 255 && y >= 0 && y <= 255)
		{

			Color c = meteoTexture.GetPixel(x, y);

			// A pixel matching none of the five colours leaves targetRisk at its previous value.
			if (c.Equals(empty))
				targetRisk = 0;
			else if (c.Equals(Color.magenta))
			{
				targetRisk = 0.8f;
			}
			else if (c.Equals(Color.red))
			{
				targetRisk = 0.6f;
			}
			else if (c.Equals(Color.yellow))
			{
				targetRisk = 0.4f;
			}
			else if (c.Equals(Color.green))
			{
				targetRisk = 0.02f;
			}
		}
		else
		{
			targetRisk = 0;
		}
	}
}
