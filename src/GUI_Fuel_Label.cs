/*
 * Shows a 0–1 fuel value as gradient-coloured label text, redrawing only when getTargetValue01
 * returns a different value. The base returns 0, and subclasses supply the reading.
 */
using UnityEngine;

public class GUI_Fuel_Label : GUI_UpdateEvery_Label {
	
	public bool showDecimal = false;
	
	public Gradient gradient;
	
	public FuelManager.TankPosition targetTank;
	
	private float currentAmount = 0;
	
	virtual protected float getTargetValue01() {
		
		return 0;
	}
	
	protected override void OnEnable() {
		currentAmount = getTargetValue01();
		setGraphics();
		base.OnEnable();
	}
	
	override protected void UpdateEvery () {
	
		float tv = getTargetValue01();
		
			
		if(currentAmount == tv) 
			return;
		
		currentAmount = tv;
			
		setGraphics();
	}
	
	void setGraphics() {
		string valueString;
		
		if(this.showDecimal) {
			// For 0.456, 0.456*999 = 455.5 truncates to 455, and 455 % 10 gives ".5". Without
			// decimals, 0.456*99.9 = 45.5 gives "45".
			valueString = "." + (((int)(currentAmount*999))%10).ToString();
		} else {
			valueString = ((int)(currentAmount*99.9f)).ToString();
		}

		label.color = gradient.Evaluate(currentAmount);
		label.text = valueString;
	}
}
