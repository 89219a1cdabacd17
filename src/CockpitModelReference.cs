	/*
	 * CockpitActivation passes animatedModel to the active aircraft's alignCockpitAnimation.
	 */
	using UnityEngine;

	public class CockpitModelReference : MonoBehaviour
	{
		public GameObject animatedModel;

		void CockpitActivation(){
			Level.ActiveLevel.ActiveAircraft.alignCockpitAnimation (animatedModel);
		}

	}
