/*
 * Runs one timed tutorial step. Init records the start time and works out when the start delay,
 * the audio delay and the message duration will have run out. Update checks isAccomplished and,
 * once it holds, calls Stop and then NextStep on the active level. The base step completes when
 * that time passes. Subclasses replace isAccomplished with a cockpit condition and keep showing
 * solicit messages until it is met.
 */
using UnityEngine;


public class LevelStep 
{
	public int levelPhaseID;
	public float delayFromStart = 0.25f;
	public string audioClipName;
	public float delayFromAudioClip;
	public TextMessageEntity message;
	public string tutorialControlName = string.Empty;
	public string tutorialVerb = string.Empty;
	public TextMessagePool solicitMessagesPool;
	
	public float initTime = float.MaxValue;
	public float soundAndTextFinishTime;
	
	
	
	private bool messageDisplayed;
	
	private SingleControlManager tutorialControl;
	
	public LevelStep()
	{
		
	}
	
	
	public LevelStep(TextMessageEntity _message)
	{
		message = _message;
		tutorialControlName = null;
		tutorialVerb = null;
		solicitMessagesPool = null;
	}
	
	
	
	public LevelStep(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null)
	{
		message = _message;
		tutorialControlName = _tutorialControlName;
		tutorialVerb = _tutorialVerb;
		solicitMessagesPool = _solicitMessagesPool;
	}
	
	public LevelStep(TextMessageEntity _message, TextMessagePool _solicitMessagesPool, string _tutorialControlName = null, string _tutorialVerb = null)
	{
		message = _message;
		tutorialControlName = _tutorialControlName;
		tutorialVerb = _tutorialVerb;
		solicitMessagesPool = _solicitMessagesPool;
	}
	
	public virtual void Init()
	{
		initTime = Time.time;
		// Example: delays of 0.25 and 1 with a 3-second message give initTime + 4.25.
		soundAndTextFinishTime = initTime + delayFromStart + delayFromAudioClip;
		if(message != null)
			soundAndTextFinishTime += message.duration;
	}
	
	public virtual void Update()
	{
		if(isAccomplished())
		{
			Stop();
			Level.ActiveLevel.NextStep();
		}
		else if(Time.time > soundAndTextFinishTime)
		{
			// Reachable only when a subclass overrides isAccomplished, because the base version is
			// already true under this same time condition. The pool then waits a further
			// minSecondsBetweenMessage.
			if(solicitMessagesPool != null && Time.time > soundAndTextFinishTime + solicitMessagesPool.minSecondsBetweenMessage)
			{
				
				solicitMessagesPool.ShowIfCan();
			}
			
			chechForOtherSolicitMessage();
		}
		
		
	}
	
	public virtual void chechForOtherSolicitMessage()
	{
		
	}
	
	public virtual void Stop()
	{
		StopTutorial();
	}
	
	protected virtual void StopTutorial()
	{
		// Skipped when remote-controlled or when no verb is set, so the control is not resolved in
		// those cases.
		if(!Master.RemoteControlled && !string.IsNullOrEmpty(tutorialVerb))
			getTutorialControl().StopEvidence();
	}
	
	public virtual void DisplayStartMessage()
	{
		Level.ActiveLevel.StartDisplayCurrentstepMessage(delayFromStart, audioClipName, delayFromAudioClip, message, getTutorialControl(), tutorialVerb);
	}
	
	public virtual void skipIfCan()
	{
		// Drops the message duration and adds half a second, so a base step finishes 0.5 s after
		// its delays.
		soundAndTextFinishTime = initTime + delayFromStart + delayFromAudioClip + 0.5f;
	}
	
	public virtual bool isAccomplished()
	{
		return Time.time > soundAndTextFinishTime;
	}
	
	
	
	
	protected SingleControlManager getTutorialControl()
	{
		// A null lookup is not cached, so it is retried on every call.
		if(tutorialControl == null)
		{
			tutorialControl = retriveTutorialControl();
		}
		
		return tutorialControl;
	}
	
	public virtual SingleControlManager retriveTutorialControl()
	{
		if(!string.IsNullOrEmpty(tutorialControlName))
			return Manager.instance.getControl(tutorialControlName);
		
		return null;
	}
	
	
	
}
