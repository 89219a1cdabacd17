/*
 * Holds the fixed tables that link store products to campaign scenarios. getCampaignInformations
 * builds one entry per scenario index 0 to 6, and getProductInformations builds one per product ID
 * 0 to 7. For each product it asks isProductPurchased, which checks Master.PurchasedItems for the
 * product's own identifier or any bundle identifier that includes it.
 */
using System;

public class ProductScenarioInformations
{
	/// <summary>
	/// Product IDs, matching positions in ProductTitles. Products 6 and 7 sit one index above the
	/// scenarios they open.
	/// </summary>
	public const int FLIGHT_SIMULATOR = 5;
	public const int SONIC_BANG = 6;
	public const int HEAVY_LOAD = 7;

	public static CampaignInformation[] getCampaignInformations()
	{
		//Scenario "code names"
		string[] ScenarioIDs = {
			"FirstFlight",
			"BadState",
			"Storm",
			"Critical",
			"Extreme_Challenges",
			"Sonic_Bang",
			"Heavy_Load"
		};
		
		//Scenario TITLES
		string[] ScenarioTitles = {
			"FIRST FLIGHT",
			"BAD STATE",
			"STORM",
			"CRITICAL",
			"EXTREME CHALLENGES",
			"SONIC BANG",
			"HEAVY LOAD"
		};
		
		CampaignInformation[] campaignInfo = new CampaignInformation[7];
		
		for(int i = 0; i < 7; i++)
		{
			campaignInfo[i].scenarioTitle = ScenarioTitles[i];
			campaignInfo[i].scenarioID = ScenarioIDs[i];
			
			// Scenario 4 is the only one without missions and the only one starting on tab 0.
			// MissionSummary's catalogue likewise has no scenario 4 entries.
			if(i == 4)
			{
				campaignInfo[i].scenarioIndex = 4;
				campaignInfo[i].challengerStartTab = 0;
				campaignInfo[i].hasMission = false;
				campaignInfo[i].lastChallengeIndex = 29;	
			}
			else if(i == 0)
			{
				// Scenario 0 uses 17 as its last challenge index; the other scenarios with
				// missions use 23.
				campaignInfo[i].scenarioIndex = 0;
				campaignInfo[i].challengerStartTab = 1;
				campaignInfo[i].hasMission = true;
				campaignInfo[i].lastChallengeIndex = 17;	
			}
			else
			{
				campaignInfo[i].scenarioIndex = i;
				campaignInfo[i].challengerStartTab = 1;
				campaignInfo[i].hasMission = true;
				campaignInfo[i].lastChallengeIndex = 23;
			}
			
		}
		
		return campaignInfo;
	}
	
	
	
	public static ProductInformation[] getProductInformations()
	{
		string[] ProductTitles = {
			"FIRST FLIGHT",
			"BAD STATE",
			"STORM",
			"CRITICAL",
			"EXTREME CHALLENGES",
			"FLIGHT SIMULATOR",
			"SONIC BANG",
			"HEAVY LOAD"
		};
		
		ProductInformation[] prodInfo = new ProductInformation[8];
		
		for(int i = 0; i < 8; i++)
		{
			prodInfo[i].ProductID = i;
			prodInfo[i].title = ProductTitles[i];
			prodInfo[i].purchased = isProductPurchased(i);
			
			// Example: product 6 maps to scenario 5 and product 7 to scenario 6, while product 5
			// reuses scenario 0.
			if(i > 5) 
				prodInfo[i].scenarioIndex = i - 1;
			else if(i == 5) 
				prodInfo[i].scenarioIndex = 0;
			else 
				prodInfo[i].scenarioIndex = i;
		}
		
		return prodInfo;
	}
	
	public static bool isProductPurchased(int ProductID) 
	{
		switch(ProductID)
		{
			// Product 0 is always available and needs no purchase.
			case 0://first flight
				return true;
			case 1://bad state
				// Each scenario product is unlocked by its own identifier or by any bundle whose
				// suffix lists its number, such as the one ending in scenario1_2_3_4 for products
				// 1 to 4.
				return (Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario1") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario1_2") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario1_2_3_4"));
			case 2://storm
				return (Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario2") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario1_2") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario2_3_4") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario1_2_3_4"));
			case 3://critical
				return (Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario3") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario3_4") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario2_3_4") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario1_2_3_4"));
			case 4://challenges
				return (Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario4") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario3_4") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario2_3_4") || 
					Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario1_2_3_4"));
			case 5://flight sim
				// Product 5 has a single identifier and no bundle.
				return (Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario5"));
			case 6://sonic bang
				return (Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario6") ||
						Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario6_7"));
			case 7://HEAVY LOAD
				return (Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario7") || 
						Master.PurchasedItems.Contains("it.cyvavan.extremelandings.scenario6_7"));
			// Any ID outside 0 to 7 counts as not purchased.
			default:
				return false;
		}
	}
}
