/*
 * Builds a grid of map lines as children of this object, one per SpaceX step and one per SpaceY
 * step, placed through MapManager.ActiveMapManager.CalculateRelativePosition. Start rebuilds the
 * grid and keeps the two lists of line transforms; Update then rescales their thickness whenever
 * the reference camera's orthographic size changes. On a polar map no lines are built and the
 * component disables itself, which also stops Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapLines : MonoBehaviour
{
    public string ResourceName = "mapline";
    public Camera RefCamera;
    public float LineWidth = 1f;
    public float SpaceX = 10f;
    public float SpaceY = 10f;

    protected List<Transform> hLines = new List<Transform>();
    protected List<Transform> vLines = new List<Transform>();
    protected float lastOrthographicSize;

    public void Start()
    {
        // destroy all previous created lines
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        if (!MapManager.ActiveMapManager.Polar)
        {
            hLines = new List<Transform>();
            GameObject lineObj;
            // horizontal
            int numHor = Mathf.FloorToInt(360f / SpaceX);
            // With SpaceX 10, the 36 values -180, -170 … 170 are tried; only those whose position,
            // divided by the map's x scale, falls strictly between -1 and 1 get a line.
            for (int i = 0; i < numHor; i++)
            {
                float xPos = MapManager.ActiveMapManager.CalculateRelativePosition(0f, -180f + i * SpaceX).x / MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.x;
                if (xPos > -1f && xPos < 1f)
                {
                    lineObj = (GameObject)Instantiate(Resources.Load(string.Format("Menu/{0}", ResourceName)), transform.position + new Vector3(xPos * transform.lossyScale.x, 0f, (transform.position).z), Quaternion.identity);
                    lineObj.transform.parent = transform;
                    // Thickness is orthographic size times LineWidth over screen width, so zooming
                    // out widens the line in world units while its size on screen stays constant.
                    lineObj.transform.localScale = new Vector3((1f / Screen.width) * RefCamera.orthographicSize * LineWidth, 1f, 1f);
                    lineObj.renderer.enabled = true;
                    hLines.Add(lineObj.transform);
                }
            }

            vLines = new List<Transform>();
            // vertical
            int numVer = Mathf.FloorToInt(90f / SpaceY);
            // With SpaceY 10 this loop tries 0, 10 … 80 and the next loop their negatives, each
            // kept only inside the same -1 to 1 window.
            for (int i = 0; i < numVer; i++)
            {
                float yPos = MapManager.ActiveMapManager.CalculateRelativePosition(i * SpaceY, 0f).y / MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.y;
                if (yPos > -1f && yPos < 1f)
                {
                    lineObj = (GameObject)Instantiate(Resources.Load(string.Format("Menu/{0}", ResourceName)), transform.position + new Vector3(0f, yPos * transform.lossyScale.y, (transform.position).z), Quaternion.identity);
                    lineObj.transform.parent = transform;
                    lineObj.transform.localScale = new Vector3(1f, (1f / Screen.height) * RefCamera.orthographicSize * LineWidth, 1f);
                    lineObj.renderer.enabled = true;
                    vLines.Add(lineObj.transform);
                }
            }
            for (int i = 0; i < numVer; i++)
            {
                float yPos = MapManager.ActiveMapManager.CalculateRelativePosition(-i * SpaceY, 0f).y / MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.y;
                if (yPos > -1f && yPos < 1f)
                {
                    lineObj = (GameObject)Instantiate(Resources.Load(string.Format("Menu/{0}", ResourceName)), transform.position + new Vector3(0f, yPos * transform.lossyScale.y, (transform.position).z), Quaternion.identity);
                    lineObj.transform.parent = transform;
                    lineObj.transform.localScale = new Vector3(1f, (1f / Screen.height) * RefCamera.orthographicSize * LineWidth, 1f);
                    lineObj.renderer.enabled = true;
                    vLines.Add(lineObj.transform);
                }
            }
            // Enabling here lets Update run again if an earlier Start on a polar map disabled it.
            enabled = true;
        }
        else
            enabled = false;
    }

    void Update()
    {
        // lastOrthographicSize starts at 0, so the first Update after Start applies the scale
        // again; afterwards lines are only touched when the zoom changes.
        if (RefCamera.orthographicSize != lastOrthographicSize)
        {
            lastOrthographicSize = RefCamera.orthographicSize;
            foreach (Transform line in hLines)
                line.transform.localScale = new Vector3((1f / Screen.width) * RefCamera.orthographicSize * LineWidth, 1f, 1f);
            foreach (Transform line in vLines)
                line.transform.localScale = new Vector3(1f, (1f / Screen.height) * RefCamera.orthographicSize * LineWidth, 1f);
        }

    }
}
