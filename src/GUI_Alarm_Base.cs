/*
 * Base for warning lights: subclasses override isInAlarm, and the widget is recoloured only when
 * the shown state changes.
 */
using UnityEngine;

public class GUI_Alarm_Base : UpdateEveryBase
{
	public Color offColor;
	public Color onColor;
	public bool pulse;
	
	public float pulseFrequency = 0.4f;
	
	private bool lastState;
	
	private UIWidget widget;
	
	void Awake()
	{
		widget = GetComponent<UIWidget>();
		widget.color = offColor;
	}
	
	protected virtual bool isInAlarm()
	{
		return false;
	}
	
	protected override void UpdateEvery ()
	{
		bool alarmState = isInAlarm();
		
		// With pulse on, the first half of each period is forced off, so an active alarm blinks.
		if(pulse == true && Time.time % pulseFrequency < pulseFrequency/2f)
		alarmState = false;
		
		if(alarmState != lastState)
		{
			lastState = alarmState;
			widget.color = alarmState ? onColor : offColor;
		}
	}
}
