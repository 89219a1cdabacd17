/*
 * Exposes the current target object statically, so challenges can read its position without a
 * scene reference.
 */
using UnityEngine;

public class ChallengerObjectTarget : MonoBehaviour {
	public static ChallengerObjectTarget instance=null;
	// Use this for initialization
	void Start () {
		instance=this;
	}
	
	void OnDestroy(){
		// Clears the reference only if it still points to this object, so destroying an old target
		// can't erase a newer one's registration.
		if(instance==this){
			instance=null;	
		}	
	}
}
