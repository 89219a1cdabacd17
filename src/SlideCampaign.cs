/*
 * Shows the ad banner on campaign pages whose scenario has ProductID 0 and hides it elsewhere.
 */
using UnityEngine;


public class SlideCampaign : SlideScenario
{
	public override void OnPageChanged ()
	{	
		base.OnPageChanged ();
		
		if(Scenarios[page].ProductID==0)
			iAD.LoadBannerIfNeeded();
		else
			iAD.HideBannerIfNeeded();
		
	}
}
