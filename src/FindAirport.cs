/*
 * Loads every airport from a 64 by 42 grid of longitude and latitude tiles through
 * RNavigator.LoadAiportsData, keeps those with exactly one runway, sorts them by runway length and
 * logs the Ident of the first ten, all once in Start.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Tool per trovare una runway con lunghezza determinata in certi parametri.
/// </summary>
public class FindAirport : MonoBehaviour
{

    void Start()
    {
        List<World_airport> result = new List<World_airport>();
        for (int lon = 0; lon < 64; lon++)
        {
            for (int lat = 0; lat < 42; lat++)
            {
                result.AddRange(RNavigator.LoadAiportsData(lon, lat));
            }
        }

        // After this filter each airport has one runway, so the averages in the sort equal that
        // runway's Lenght and the divisions never see zero.
        result = result.Where(a => a.Runways.Count == 1).ToList();
        result.Sort((x, y) =>
                                {
                                    float xMax = 000;
                                    foreach (World_runway total in x.Runways)
                                        xMax += total.Lenght;
                                    xMax /= x.Runways.Count;

                                    float yMax = 000;
                                    foreach (World_runway total in y.Runways)
                                        yMax += total.Lenght;
                                    yMax /= y.Runways.Count;

                                    // Returning -1 when x is shorter puts shorter runways first,
                                    // so the loop below logs the ten shortest.
                                    if (xMax < yMax)
                                        return -1;
                                    if (xMax > yMax)
                                        return 1;
                                    return 0;
                                }
        );

        for (int i = 0; i < 10; i++)
        {
            Debug.Log(result[i].Ident);
        }

    }

    

    void Update()
    {

    }

}
