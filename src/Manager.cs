using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * Questa classe istanzia il livello selezionato in Awake() e mantiene il riferimento
 * del Manager attivo.
 */

public class Manager : MonoBehaviour{
	
	// oggetto parent che contiene tutti i controlli che passo al tutorial
	// problema: ho provato a passarlo come prefab ma perdeva i riferimenti di Manager e quindi metto
	// come campi pubblici i riferimenti necessari al tutorial
	public GameObject AirplaneControls;
	
	public GUIMessage GUIMessage;
	public GUI_Challenger guiChallenger;
	
	[HideInInspector]
	public static Manager instance;	
	
	/**
	 * Istanzio il livello
	 */
	void Awake(){		
		// imposto questa classe come la classe Manager da utilizzare
		instance=this;	
		
		UnityEngine.Random.seed=(int)DateTime.Now.Ticks;
		
		// i livelli vengono spostati in Resources/Levels per permettere la compilazione solo delle mappe presenti
		GameObject goLevel=(GameObject)Instantiate( Resources.Load(string.Format(@"Levels/{0}" , Master.currentPlayBox.SelectedLevelName)) );
		
		goLevel.SetActive(true);
	}
	
	public void showPanelSelector(bool left, bool right){
		AirplaneControls.transform.FindChild("SwitchR").gameObject.SetActive(right);
		AirplaneControls.transform.FindChild("SwitchL").gameObject.SetActive(left);
	}
	
	public SingleControlManager getControl(string name){
		try{
			return Level.ActiveLevel.SingleControls[name];
		}catch(KeyNotFoundException){
			Debug.LogError(name + " non trovato nel dizionario controlli.");
			return null;
		}
	}
}
