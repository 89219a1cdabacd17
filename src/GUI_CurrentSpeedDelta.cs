/*
 * Draws a bar whose height tracks DeltaSpeed over scale, clamped to ±1 of maxLenght and zeroed
 * while the speed sensor is damaged.
 */
using UnityEngine;

public class GUI_CurrentSpeedDelta : UpdateEveryBase
{
	public float maxLenght = 50f;
	public float scale = 100f;
	
	private UIWidget sprite;
	
	private Vector3 startPosition;
	
	void Awake()
	{
		sprite = GetComponent<UIWidget>();
		startPosition = transform.localPosition;
	}
	
	protected override void UpdateEvery ()
	{
		float speed = Mathf.Clamp(StateManager.ActiveStateManager.DeltaSpeed/scale, -1f, 1f);
		
		if(Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged)
		{
			speed = 0f;
		}
		
		sprite.height = (int)(maxLenght * Mathf.Abs(speed));
		
		if(speed > 0f)
		{
			sprite.transform.localPosition = startPosition;
		}
		else
		{
			// Negative values move the bar down by its own height, e.g. -0.5 gives height 25 and a
			// 25-unit drop.
			sprite.transform.localPosition = startPosition - Vector3.down*(maxLenght*speed);
		} 
	}
}
