/*
 * Shows an airport on a world map: initFromAirport sets the title, turns longitude and latitude
 * into map fractions and either snaps to full zoom or runs animMap, which zooms from mapSizeStart
 * to mapSizeEnd over mapZoomTime. The pin is always placed from those fractions times the texture
 * size plus the texture offset, keeping it over the airport while the map pans.
 */
using UnityEngine;
using System.Collections;

public class MenuMapManager : MonoBehaviour
{
    public UIWidget pin;
    public UIWidget texture;
    public UILabelWriter airportTitle;
    float longitudeNormalized;
    float latitudeNormalized;
    float pinMargin;

    public float mapSizeStart = 450;
    public float mapSizeEnd = 1200;
    public float mapZoomTime = 1f;

    public void initFromAirport(string ScenarioName, MngAirport airport, bool animated)
    {
        if (string.IsNullOrEmpty(ScenarioName))
            airportTitle.setText(airport.Name, animated);
        else
            airportTitle.setText(ScenarioName + " - " + airport.Name, animated);

        longitudeNormalized = airport.Longitude / 360f;
        float y = Mathf.Sin(airport.Latitude * Mathf.Deg2Rad); 
        // Reduces to the Mercator y, ln((1+y)/(1-y))/(4π): 0 at the equator and 0.5 near 85
        // degrees.
        latitudeNormalized = -(0.5f - Mathf.Log((1f + y) / (1f - y)) / (4f * Mathf.PI)) + 0.5f;

        if (animated)
        {
            // A zoom started by name is stopped by name, so a new call restarts it.
            StopCoroutine("animMap");
            texture.height = texture.width = (int)mapSizeStart;
            texture.transform.localPosition = Vector3.zero;
            pin.transform.localPosition = new Vector3(longitudeNormalized * texture.width, latitudeNormalized * texture.height + pinMargin, 0f) + texture.transform.localPosition;
            StartCoroutine("animMap");
        }
        else
        {
            StopCoroutine("animMap");
            texture.height = texture.width = (int)mapSizeEnd;
            // Clamped to ±30% and ±23% of the size; at longitude 90 the fraction 0.25 gives -300
            // at size 1200, and the pin lands at 300 - 300 = 0, the centre.
            float posX = Mathf.Clamp(-longitudeNormalized * mapSizeEnd, -mapSizeEnd * 0.3f, mapSizeEnd * 0.3f);
            float posY = Mathf.Clamp(-latitudeNormalized * mapSizeEnd, -mapSizeEnd * 0.23f, mapSizeEnd * 0.23f);
            texture.transform.localPosition = new Vector3(posX, posY, 0);
            pin.transform.localPosition = new Vector3(longitudeNormalized * texture.width, latitudeNormalized * texture.height + pinMargin, 0f) + texture.transform.localPosition;
        }
    }

    IEnumerator animMap()
    {
        float time = Time.realtimeSinceStartup;
        float basePos = 0;
        while (basePos < 1)
        {
            basePos = Mathf.Clamp01((Time.realtimeSinceStartup - time) / mapZoomTime);
            float pos = Mathf.SmoothStep(0f, 1f, basePos);
            float zoom = Mathf.Lerp(mapSizeStart, mapSizeEnd, pos);
            texture.height = texture.width = (int)zoom;
            // Pan applies SmoothStep to already smoothed progress, so it trails the zoom early on.
            float posX = Mathf.Clamp(-longitudeNormalized * zoom * (Mathf.SmoothStep(0f, 1f, pos)), -zoom * 0.3f, zoom * 0.3f);
            float posY = Mathf.Clamp(-latitudeNormalized * zoom * (Mathf.SmoothStep(0f, 1f, pos)), -zoom * 0.23f, zoom * 0.23f);
            texture.transform.localPosition = new Vector3(posX, posY, 0);

            pin.transform.localPosition = new Vector3(longitudeNormalized * texture.width, latitudeNormalized * texture.height + pinMargin, 0f) + texture.transform.localPosition;
            yield return new WaitForSeconds(0.0333333351f);
        }
        yield return null;
    }
}
