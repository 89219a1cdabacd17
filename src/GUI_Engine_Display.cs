/*
 * Base for round engine gauges: subclasses supply a value through getTargetValue, and the sprite's
 * fill, colour and rotation are redrawn only when that value or the engine's display state
 * changes, and once on enable.
 */
using UnityEngine;

public class GUI_Engine_Display : MonoBehaviour
{
	/// <summary>
	/// Fill runs from 0.03 to 0.50 and rotation from 80 down to -90 degrees as the value goes from
	/// 0 to 1; e.g. 0.5 gives fill 0.265 and -5 degrees.
	/// </summary>
	protected const float baseRotation = 80;
	protected const float baseFiller = 0.03f;
	
	protected const float totalRotation = -170;
	protected const float totalFiller = 0.47f;


	public Gradient gradient;

	public int engineIndex;



	protected UISprite sprite;

	protected float currentAmount = 0f;

	private Engine.EngineDisplayState currentDisplayState = Engine.EngineDisplayState.Off;



	void Awake ()
	{
		sprite = GetComponent<UISprite> ();	
	}

	void OnEnable ()
	{
		currentAmount = getTargetValue ();
		setGraphics ();
	}
	
	public virtual float getTargetValue()
	{
		return 0;
	}

	void Update ()
	{
		float newAmount = getTargetValue ();
		Engine.EngineDisplayState newDisplayState = Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].engineDisplayState;

		if (currentAmount != newAmount || currentDisplayState != newDisplayState) {
			currentAmount = newAmount;
			currentDisplayState = newDisplayState;
			setGraphics();

		}

	}

	protected virtual void setGraphics()
	{
		
		// Visible only while starting or started; starting shows grey instead of the gradient
		// colour.
		sprite.enabled = (currentDisplayState == Engine.EngineDisplayState.Started || currentDisplayState == Engine.EngineDisplayState.Starting);
		
		if(currentDisplayState == Engine.EngineDisplayState.Starting)
		sprite.color = Color.grey;
		else
		sprite.color = gradient.Evaluate (currentAmount);
		sprite.fillAmount = GUI_Engine_Display.baseFiller + GUI_Engine_Display.totalFiller*currentAmount;
		transform.localEulerAngles = Vector3.forward*(GUI_Engine_Display.baseRotation + GUI_Engine_Display.totalRotation*currentAmount);
	}


}
