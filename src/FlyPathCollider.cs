using UnityEngine;

public class FlyPathCollider : MonoBehaviour {

	private static FlyPathCollider nextAspected = null;

	public FlyPathCollider next =null;

	public static bool recordActive=false;

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.name.Equals("NoseTrigger")) {
			float distance=Vector3.Distance(transform.position,other.transform.position);

			int score = (int)Mathf.Clamp(500-distance*(distance*0.5f)*(distance*0.25f),0,500)+10;

			//Se è il primo punto vale di più
			if(nextAspected == null)
				score*=2;
			else if(nextAspected==this) {//Se è quello successivo vale di più
				score*=2;
			} 

			nextAspected = next;
			ChallengerController_FlyPath.instance.addPoint (score);

			if(!recordActive)//Remove visual element if not in record mode
				Destroy(transform.parent.parent.gameObject);
		}
	}
}
