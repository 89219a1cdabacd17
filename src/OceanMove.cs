/*
 * Keeps the ocean under the active aircraft on X and Z. After the aircraft explodes, it lowers the
 * collider center by 1.4 units per second.
 */
using UnityEngine;

public class OceanMove : MonoBehaviour 
{
	void Update () 
    {
        if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ESPLOSO)
        {
            GetComponent<BoxCollider>().center = -Vector3.up * 503f + Vector3.down * 1.4f * (Time.time - Level.ActiveLevel.ActiveAircraft.EsplosoTime);
        }

        else
        {
            GetComponent<BoxCollider>().center = -Vector3.up * 503f;
        }

        // The collider update above still runs while paused. Only the following of the aircraft
        // stops, and not during a replay.
        if (Master.Paused && !Master.Replay)
    		return;

        transform.position = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x, transform.position.y, Level.ActiveLevel.ActiveAircraft.transform.position.z);
	}

}
