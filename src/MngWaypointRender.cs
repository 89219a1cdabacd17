/*
 * Draws waypoint icons as textured quads through RQuadsRender.AddQuad. Each icon's atlas region
 * and size multiplier come from static tables shared by all instances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MngWaypointRender : RQuadsRender {
    /// <summary>
    /// uvStart, uvEnd and size are index-aligned: entry n serves icon id n+1, with seven entries in
    /// all. The static init flag means they are filled once for every instance.
    /// </summary>
    public static List<Vector2> uvStart = new List<Vector2>();
    public static List<Vector2> uvEnd = new List<Vector2>();
    public static List<float> size = new List<float>();
    public static bool init = false;

    void initData() {
        uvStart.Add(new Vector2(0.75f, 0.125f));
        uvEnd.Add(new Vector2(0.875f, 0.25f));
        uvStart.Add(new Vector2(0.875f, 0));
        uvEnd.Add(new Vector2(1, 0.125f));
        uvStart.Add(new Vector2(0.875f, 0.125f));
        uvEnd.Add(new Vector2(1, 0.25f));
        uvStart.Add(new Vector2(0, 0));
        uvEnd.Add(new Vector2(0.5f, 0.5f));
        uvStart.Add(new Vector2(0, 0.5f));
        uvEnd.Add(new Vector2(0.5f, 1));
        uvStart.Add(new Vector2(0.75f, 0.25f));
        uvEnd.Add(new Vector2(1, 0.5f));
        uvStart.Add(new Vector2(0.5f, 0.25f));
        uvEnd.Add(new Vector2(0.75f, 0.5f));


        size.Add(1);
        size.Add(1.5f);
        size.Add(0.75f);
        size.Add(4);
        size.Add(4);
        size.Add(2);
        size.Add(2);
        init  = true;
    }
    /// <summary>
    /// Icon ids are 1-based, so id 5 becomes index 4: a quad 4 times sizex by 4 times sizey, with
    /// UVs from (0,0.5) to (0.5,1). Ids past the end of the table return without drawing.
    /// </summary>
    public void AddWayPoint(int iconId, Vector3 position, float sizex, float sizey) {
        if (!init) {
            initData();
        }
        iconId = iconId - 1;
        if (iconId >= size.Count) {
            return;
        }
        AddQuad(
            position,
            Vector3.left * sizex * size.ElementAt(iconId),
            Vector3.up * sizey * size.ElementAt(iconId),
            false,
            uvStart.ElementAt(iconId),
            uvEnd.ElementAt(iconId)
        );
    }
}
