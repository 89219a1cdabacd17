/*
 * Trigger handler acting on the level's active aircraft. Colliders named "rete" slow it down.
 * Colliders whose names contain "over_" are tracked to work out which surface it is above. Other
 * colliders are reported through the aircraft's Collisione method.
 */
using UnityEngine;
using System.Collections.Generic;

public class Collisione : MonoBehaviour {

    /// <summary>
    /// Checked as a substring: a collider is ignored when its name appears anywhere in this text,
    /// so several names can share one string.
    /// </summary>
    public string IgnoreColliders = string.Empty;

	/// <summary>
	/// Below a speed of 90, every physics step inside "rete" removes 1 percent of the velocity.
	/// </summary>
	private void OnTriggerStay(Collider other) {
        if (other.name.Equals("rete")) {
            if(Level.ActiveLevel.ActiveAircraft.rigidbody.velocity.magnitude < 90 ) {
                Level.ActiveLevel.ActiveAircraft.rigidbody.AddForce(-Level.ActiveLevel.ActiveAircraft.rigidbody.velocity*0.01f,ForceMode.VelocityChange);
            }
        }
	}

	private void OnTriggerEnter(Collider other) {
        if (other.name.Equals("rete")) {
            // if we are going too fast then do more damage
            if(Level.ActiveLevel.ActiveAircraft.rigidbody.velocity.magnitude < 90 ) {
                // Entering removes 2 percent at once. At 90 or faster, handling falls through to
                // the normal collision path.
                Level.ActiveLevel.ActiveAircraft.rigidbody.AddForce(-Level.ActiveLevel.ActiveAircraft.rigidbody.velocity*0.02f,ForceMode.VelocityChange);
                return;
            }
        }

        if(other.tag != "Trajectory" && other.tag != "Radar") {

            if(IgnoreColliders.Contains(other.name) ) {
                return;
            }


			if  (Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ESPLOSO) {

                if( other.name.Contains("over_") ) {

                    // Keying by instance id keeps repeated enters from adding a collider twice.
                    if( !Level.ActiveLevel.ActiveAircraft.AircraftOverList.ContainsKey( other.gameObject.GetInstanceID())) {
                        Level.ActiveLevel.ActiveAircraft.AircraftOverList.Add( other.gameObject.GetInstanceID(), other);
                        // AircraftOver is recomputed from scratch. The last runway or street
                        // collider found wins, and it stays null if none is present.
                        Level.ActiveLevel.ActiveAircraft.AircraftOver = null;
                        foreach( Collider c in Level.ActiveLevel.ActiveAircraft.AircraftOverList.Values) {
                            switch (c.gameObject.name) {
                                case "over_desert_runway" :
                                case "over_runway":
                                case "over_street":
                                    Level.ActiveLevel.ActiveAircraft.AircraftOver = c;
                                    break;
                            }
                        }
                    }
                } else {
                    Level.ActiveLevel.ActiveAircraft.Collisione(other.gameObject.name);
                }
            }
        }
	}

    private void OnTriggerExit(Collider other) {
        if(other.tag != "Trajectory" && other.tag != "Radar" ) {
            // Exits only update the surface list while the game is in the PLAYING state.
            if(Master.GameState == eGameState.PLAYING) {
                if(IgnoreColliders.Contains(other.name) ) {
                    return;
                }

                if  (Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ESPLOSO) {
                    if( other.name.Contains("over_") ) {
                        Level.ActiveLevel.ActiveAircraft.AircraftOverList.Remove( other.gameObject.GetInstanceID() );
                        Level.ActiveLevel.ActiveAircraft.AircraftOver = null;
                        foreach( Collider c in Level.ActiveLevel.ActiveAircraft.AircraftOverList.Values) {
                            switch (c.gameObject.name) {
                                case "over_desert_runway" :
                                case "over_runway":
                                case "over_street":
                                    Level.ActiveLevel.ActiveAircraft.AircraftOver = c;
                                    break;
                            }
                        }
                    }
                }
            }
        }                    
    }
}
