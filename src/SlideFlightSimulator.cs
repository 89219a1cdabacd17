/*
 * Pages like the base slider, but restores the selected page from the free flight scenario and
 * saves it there instead of the campaign scenario.
 */
using UnityEngine;


public class SlideFlightSimulator : SlideScenario
{
	protected override void OnEnable ()
	{
		SetDraggingOff();
		
		for(int i=0; i<Scenarios.Count; ++i)
		{	
			if(Master.FreeFlightScenario == Scenarios[i].ScenarioID)
			{
				page = i;
				transform.position = new Vector3(-page,0,0);					
				PanelScenario.localPosition = new Vector3(PanelnitPos.x - page * virtualWidth - virtualWidth, PanelnitPos.y, PanelnitPos.z);	

				break;
			}
		}
		
		OnPageChanged();
	}
	
	/// <summary>
	/// Does not call the base, so the campaign scenario and its "Scenario" preference stay
	/// untouched.
	/// </summary>
	public override void OnPageChanged()
	{		
		setScrollImages();
		CrossFade.CrossFade();
		Master.FreeFlightScenario = Scenarios[page].ScenarioID;
		PlayerPrefs.SetString("FreeFlightScenario", Master.FreeFlightScenario);
	}
	
	
}
