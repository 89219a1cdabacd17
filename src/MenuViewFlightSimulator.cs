/*
 * Flight simulator menu; all of its behaviour comes from MenuViewWithScenarios.
 */
using UnityEngine;

public class MenuViewFlightSimulator : MenuViewWithScenarios {
		
}      
