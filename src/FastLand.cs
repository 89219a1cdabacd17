/*
 * Builds one random landing challenge and keeps the player's scores for it. GetRandomFastLand
 * scales a start offset by the damage level, picks an airport from getAirportsList and an
 * aircraft, and passes them to the private constructor. After a run, calculatePoint turns the
 * damage level and the elapsed time into points. updateLandsPoints stores those points in a
 * rolling list of ten PlayerPrefs entries, raises the best total when beaten and reports the total
 * to a leaderboard. getLandsPointReports reads the same keys back, so both methods rely on
 * LandScore1 upward staying contiguous from 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FastLand
{
    public ChallengerScenario scenario;
    public ChallengerWeatherCondition weatherCondition;
    public MngAirport airport;

    /// <summary>
    /// Rebuilt by the DamageLevel setter from the new level and the current aircraft.
    /// </summary>
    private ChallengerAircraftState aereoState;
    private int damageLevel;

    public string aircraft = "R340";

    public int levelPoint;
    public int timeBonus;
    public int totalPoint;

    public bool NewRecord = false;

    /// <summary>
    /// Private, so instances come from GetRandomFastLand. The airport is looked up by the
    /// scenario's ident during construction.
    /// </summary>
    private FastLand(ChallengerScenario _scenario, ChallengerWeatherCondition _weatherCondition, ChallengerAircraftState _aircraftState, int _damageLevel, string _aircraft)
    {
        aereoState = _aircraftState;
        scenario = _scenario;
        weatherCondition = _weatherCondition;
        airport = MngMain.getAirport(scenario.airportIdent);
        damageLevel = _damageLevel;
        aircraft = _aircraft;
    }

    public ChallengerAircraftState AereoState
    {
        get { return aereoState; }
    }


    public static FastLand GetRandomFastLand(int damageLevel)
    {
        // Both Range bounds are ints, so each draw is an int below the upper bound. At damage
        // level 1, latitude is 0 to 21, and longitude adds another 0 to 21 on top of it.
        float latitude = UnityEngine.Random.Range(0, 10 + damageLevel * 12);
        float longitude = latitude + UnityEngine.Random.Range(0, 10 + damageLevel * 12);

        // Integer math: damageLevel * 7000 / 5 is 1400 per level. Level 0 therefore draws 0 to
        // 999, and the height lands between 7001 and 8000.
        float height = 8000 - UnityEngine.Random.Range(0, 1000 - damageLevel * 7000 / 5);
        // damageLevel * 8000 / 5 adds 1600 per level, so the heading range widens as the level
        // rises.
        float heading = UnityEngine.Random.Range(0, damageLevel * 8000 / 5);

        ChallengerRelativePosition startPosition = new ChallengerRelativePosition(true, latitude, height, longitude, heading);

        // Scegli un aeroporto
        string[] ports = getAirportsList();
        // Range(0, Length) never returns Length, so the index is valid whenever the list has
        // entries.
        string airportIdent = ports[UnityEngine.Random.Range(0, ports.Length)];

        // Values 51 to 99 out of 0 to 99 pass, so reverse is chosen 49 times in 100.
        ChallengerScenario scenario = new ChallengerScenario(airportIdent, UnityEngine.Random.Range(0, 100) > 50, startPosition);

        ChallengerWeatherCondition weather = new ChallengerWeatherCondition();

        List<string> avaiables = AircraftsData.getAvailableAircraft();
        string aircraft = avaiables[UnityEngine.Random.Range(0, avaiables.Count)];

        // Built from the same damage level and aircraft that go to the constructor.
        ChallengerAircraftState aircraftState = new ChallengerAircraftState(damageLevel,aircraft);

        return new FastLand(scenario, weather, aircraftState, damageLevel, aircraft);
    }
    

    public int DamageLevel
    {
        get { return damageLevel; }
        // Setting the level throws away the old aircraft state and builds a new one. Anything read
        // earlier from AereoState no longer matches the level.
        set 
        { 
            damageLevel = value;
            aereoState = new ChallengerAircraftState(damageLevel, aircraft);
        }
    }

    /// <summary>
    /// Returns the airport idents open to the player. Product 5 unlocks every loaded airport and
    /// skips all other checks. Product 4 gives a fixed set of fourteen; otherwise four base
    /// airports are extended group by group by products 1 to 3. Products 6 and 7 add further
    /// airports in both of the last two cases.
    /// </summary>
    public static string[] getAirportsList()
    {
        List<string> res = new List<string>();

        if (ProductScenarioInformations.isProductPurchased(5))
        {
            List<MngAirport> allAirports = MngMain.LoadAirports();
            foreach (MngAirport port in allAirports)
                res.Add(port.Ident);
        }
        else
        {
            if (ProductScenarioInformations.isProductPurchased(4))
            {
                res.Add("LICJ"); res.Add("TNCM"); res.Add("LXGB"); res.Add("EGBB");
                res.Add("ENBO"); res.Add("VTBD"); res.Add("VRMM");
                res.Add("RJBB"); res.Add("SPIM"); res.Add("OEJN");
                res.Add("VHHH"); res.Add("KLAS"); res.Add("LEPA"); res.Add("HKJK");
            }
            else
            {
                res.Add("LICJ"); res.Add("TNCM"); res.Add("LXGB"); res.Add("EGBB");
                if (ProductScenarioInformations.isProductPurchased(1))
                {
                    res.Add("ENBO"); res.Add("VTBD"); res.Add("VRMM");
                }
                if (ProductScenarioInformations.isProductPurchased(2))
                {
                    res.Add("RJBB"); res.Add("SPIM"); res.Add("OEJN");
                }
                if (ProductScenarioInformations.isProductPurchased(3))
                {
                    res.Add("VHHH"); res.Add("KLAS"); res.Add("LEPA"); res.Add("HKJK");
                }
            }

            if (ProductScenarioInformations.isProductPurchased(6))
            {
                res.Add("EPWA"); res.Add("KSEA"); res.Add("LFMN");
            }            

            // ENBO and LEPA may already be present from earlier groups, so they are added only
            // when missing, which keeps the list free of duplicates.
            if (ProductScenarioInformations.isProductPurchased(7))
            {
                res.Add("OM-0004"); res.Add("MIZONE4"); res.Add("KSMF"); res.Add("NCRG");
                if (!res.Contains("ENBO"))
                    res.Add("ENBO");
                if (!res.Contains("LEPA"))
                    res.Add("LEPA");
            }
        }

        return res.ToArray();
    }

    /// <summary>
    /// baseScore has seven entries, so damageLevel must be 0 to 6. The bonus is the time left under
    /// 300 s, in minutes, times the level points. For example, level 2 gives 40, and finishing in
    /// 100 s gives 200 / 60 * 40 = 133.3, truncated to 133, for 173 in all. At 300 s or more the
    /// bonus is 0; the most it can be is five times the level points.
    /// </summary>
    public int calculatePoint(float timeToComplete)
    {
        Debug.Log("Calculate Point for level:" + damageLevel + " - timetocomplete:" + timeToComplete);
        int[] baseScore = new int[7] { 10, 20, 40, 80, 160, 320, 640 };

        levelPoint = baseScore[damageLevel];

        timeBonus = (int)(Mathf.Clamp(300 - timeToComplete, 0, 300) / 60 * levelPoint);

        totalPoint = levelPoint + timeBonus;

        return totalPoint;
    }

    /// <summary>
    /// N0 groups thousands in the app culture and drops decimals, so 12345 shows as "12,345 pt" in
    /// a culture that uses commas.
    /// </summary>
    public string formatPoint(int point)
    {
        return string.Format(Master.AppCulture,"{0:N0} pt", point);
    }

    /// <summary>
    /// Reads the StatBestScore key that updateLandsPoints raises, falling back to 0 before any
    /// record exists.
    /// </summary>
    public static string getFormattedBestPoint()
    {
        return string.Format(Master.AppCulture, "{0:N0} pt", PlayerPrefs.GetInt("StatBestScore",0));
    }


    /// <summary>
    /// Keeps the last ten results under LandScore1 to LandScore10, oldest first. The first loop
    /// finds the highest contiguous key. When all ten exist, each value moves down one slot,
    /// dropping LandScore1, and the new result goes into LandScore10; otherwise the result fills
    /// the next free slot. The best score is the sum of these ten, not a single run.
    /// </summary>
    public void updateLandsPoints(int totalPoint)
    {
        // Cleared first, so it tells only whether this call set a new best.
        NewRecord = false;

        int lastIndex = 0;
        for (int index = 1; index <= 10; index++)
        {
            if (!PlayerPrefs.HasKey("LandScore" + index)) { break; }
            lastIndex = index;
        }
        if(lastIndex == 10)
        {
            for (int index = 1; index <= 9; index++)
            {
                int punti = PlayerPrefs.GetInt("LandScore"+(index+1), 0);
                PlayerPrefs.SetInt("LandScore" + (index), punti);
            }
            PlayerPrefs.SetInt("LandScore10",totalPoint);
        }
        else
        {
            PlayerPrefs.SetInt("LandScore" + (lastIndex+1), totalPoint);
        }

        // Missing keys read as 0, so with three results stored the total is just their sum.
        int TotalScore = 0;
        for (int index = 1; index <= 10; index++)
        {
            int punti = PlayerPrefs.GetInt("LandScore" + index, 0);
            TotalScore += punti;
        }

        int BestScore = PlayerPrefs.GetInt("StatBestScore", 0);
        // Only a strictly higher sum sets the record; equalling the best leaves NewRecord false.
        if(TotalScore > BestScore)
        {
            PlayerPrefs.SetInt("StatBestScore", TotalScore);
            NewRecord = true;
        }

        // The total goes to the leaderboard of the current market, and only when the player is
        // signed in there. Other markets send nothing.
        if (Master.Market == eMarket.AMAZON)
        {
            /// UTILIZZATA LA CLASSE Social
            if (UnityEngine.Social.localUser.authenticated)
            {
                Social.ReportScore(TotalScore, "AMAZON_LEADERBOARD_ID_PLACEHOLDER", null);
            }
        }
        else if(Master.Market == eMarket.GOOGLE)
        {
            /// UTILIZZATO IL PLUGIN Play Game Services
            if(PlayGameServices.isSignedIn())
            {
                PlayGameServices.submitScore("GOOGLE_LEADERBOARD_ID_PLACEHOLDER", TotalScore);
            }
        }
    }

    /// <summary>
    /// Walks the stored results from newest to oldest. With ten stored, entry 10 goes into col1
    /// with the green tag, entries 9 to 6 follow in col1 with the white tag, and entries 5 to 1 go
    /// untagged into col2. With no results, both columns are empty.
    /// </summary>
    public FastLandReportStrings getLandsPointReports()
    {
        string sb1 = string.Empty;
        string sb2 = string.Empty;
                
        int lastIndex = 0;
        for (int index = 1; index <= 10; index++)
        {
            if (!PlayerPrefs.HasKey("LandScore" + index)) { break; }
            lastIndex = index;
        }

        int sbIndex = 1;
        for (int index = lastIndex; index >= 1; index--)
        {
            int punti = PlayerPrefs.GetInt("LandScore" + index, 0);
            if (index == lastIndex)
                sb1 += string.Format(Master.AppCulture, "[7CFC00]{0:00}: [b]{1:#,##0}[/b] pts\n", index, punti);
            else if (sbIndex > 5)
                sb2 += string.Format(Master.AppCulture, "{0:00}: [b]{1:#,##0}[/b] pts\n", index, punti);
            else
                sb1 += string.Format(Master.AppCulture, "[FFFFFF]{0:00}: [b]{1:#,##0}[/b] pts\n", index, punti);
            sbIndex++;
        }

        return new FastLandReportStrings() { col1=sb1,col2=sb2};
        
    }
    /// <summary>
    /// The two columns of marked-up text that getLandsPointReports returns.
    /// </summary>
    public struct FastLandReportStrings
    {
        public string col1;
        public string col2;
    }
}
