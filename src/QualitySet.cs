/*
 * Chooses graphics settings for the Google and Amazon markets. If no "DetailLevel" preference is
 * stored, it picks one from the device model lists, falling back to processor count. It then maps
 * the stored level onto the static quality fields and the Unity quality level. The static
 * constructor runs Init, and Init first resets every field to defaults, so calling it again
 * re-derives everything from the current preference. On other markets the defaults remain and the
 * Unity quality level is left untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class QualitySet
{
    public static int GlobalLevel = 0;
    public static int BlobShadowLevel = 0;
    public static int OceanLevel = 0;
    public static int MaterialsLevel = 0;
	public static bool RealtimeShadows = false;
    public static bool CockpitRain = true;
    public static int TreeDistance = 0;
    public static bool forceMemoryRelease = false;
    public static int TimeMultiply = 3;
    public static int particleLevel = 0;

    #region modelli

    static string[] modelsLow = new string[]
    {
        "KINDLE FIRE",
        "KFOT",
        "KFTT",
        "KFJWI",
        "KFJWA",
    };

    static string[] modelsMedium = new string[]
    {

    };
    static string[] modelsFull = new string[]
    {
        "KFAPWA",
        "KFAPWI",
        "KFTHWA",
        "KFTHWI",
        "KFSOWI",
        "SD4930UR",
    };
    #endregion

    static Dictionary<string, int> nl;

    static QualitySet()
    {
        Init();
    }

    public static void Init(bool ForceQuality = false)
    {
             nl = new Dictionary<string, int>();
        nl["p1"] = 30;
        nl["freeflight"] = 30;
        nl["p2"] = 50;
        nl["p3"] = 30;
        nl["p4"] = 10;

    #region default
        // These defaults match the "Details Low" case except for GlobalLevel and
        // forceMemoryRelease, which that case sets to 1 and true.
        GlobalLevel = 0;
        BlobShadowLevel = 0;
        OceanLevel = 0;
        MaterialsLevel = 0;
        RealtimeShadows = false;
        CockpitRain = true;
        TreeDistance = 0;
        forceMemoryRelease = false;
        TimeMultiply = 3;
        particleLevel = 0;
#endregion

        if (Master.Market == eMarket.GOOGLE || Master.Market == eMarket.AMAZON)
            {
         #region auto init
            if (!PlayerPrefs.HasKey("DetailLevel"))
            {
                // Matching is a case-insensitive substring test. The lists run in order, so a
                // model found in several lists ends with the last one: Full beats Medium, which
                // beats Low.
                if ((from m in modelsLow where SystemInfo.deviceModel.ToUpper().Contains(m.ToUpper()) select m).Count() > 0)
                    PlayerPrefs.SetString("DetailLevel", "Details Low");
                if ((from m in modelsMedium where SystemInfo.deviceModel.ToUpper().Contains(m.ToUpper()) select m).Count() > 0)
                    PlayerPrefs.SetString("DetailLevel", "Details Medium");
                if ((from m in modelsFull where SystemInfo.deviceModel.ToUpper().Contains(m.ToUpper()) select m).Count() > 0)
                    PlayerPrefs.SetString("DetailLevel", "Details Full");
            }

            // Reached only when no model list matched. A quad-core device gets Full, a dual-core
            // phone or single-core tablet gets Medium, and a single-core non-tablet gets Low.
            if (!PlayerPrefs.HasKey("DetailLevel"))
            {
                if (SystemInfo.processorCount >= 4)
                    PlayerPrefs.SetString("DetailLevel", "Details Full");
                else if (Master.IsTablet || SystemInfo.processorCount > 1)
                    PlayerPrefs.SetString("DetailLevel", "Details Medium");
                else
                    PlayerPrefs.SetString("DetailLevel", "Details Low");
            }

            // A stored string matching no case leaves the defaults in place, including GlobalLevel
            // 0.
            switch (PlayerPrefs.GetString("DetailLevel", "Details Low"))
            {
                case "Details Low":
                    forceMemoryRelease = true;
                    GlobalLevel = 1;
                    TreeDistance = 0;
                    TimeMultiply = 3;
                    particleLevel = 0;
                    break;
                case "Details Medium":
                    GlobalLevel = 2;
                    // Realtime shadows are enabled only when the hardware reports shadow support.
                    RealtimeShadows = SystemInfo.supportsShadows;
                    OceanLevel = 1;
                    BlobShadowLevel = 1;
                    MaterialsLevel = 1;
                    TimeMultiply = 4;
                    particleLevel = 1;
                    break;
                case "Details Full":
                    GlobalLevel = 3;
                    RealtimeShadows = SystemInfo.supportsShadows;
                    OceanLevel = 1;
                    BlobShadowLevel = 1;
                    MaterialsLevel = 1;
                    TreeDistance = 7500;
                    TimeMultiply = 5;
                    particleLevel = 2;
                    break;
            }

            // GlobalLevel is used directly as the Unity quality level index. It is set only when
            // it differs from the current level.
            if (QualitySettings.GetQualityLevel() != GlobalLevel)
                QualitySettings.SetQualityLevel(GlobalLevel);
            #endregion
        }
    }
}
