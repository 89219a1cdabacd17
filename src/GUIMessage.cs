using UnityEngine;

/// <summary>
/// Il box dei messaggi in volo: scrive il testo come MenuMessage, con la faccia di chi parla.
/// Con hideAtEnd false il testo resta a video finche' un altro messaggio o Stop() non lo tolgono.
/// </summary>
public class GUIMessage : MenuMessage
{
	public UISprite Expression;
	private float endTime;

	public new void DisplayMessage(string messageText, float duration)
	{
		DisplayMessage(messageText, duration, TextMessageEntity.DefaultExpression, true);
	}

	public void DisplayMessage(string messageText, float duration, string expression, bool hideAtEnd)
	{
		// MenuMessage tiene a video per sempre un messaggio senza durata
		base.DisplayMessage(messageText, hideAtEnd ? duration : 0f);
		endTime = Time.realtimeSinceStartup + duration;
		if (Expression != null)
			Expression.spriteName = expression;
	}

	public void Stop()
	{
		Label.text = string.Empty;
		transform.GetComponent<AudioSource>().Stop();
		gameObject.SetActive(false);
	}

	public bool isProcessingAMessage()
	{
		return gameObject.activeSelf && Time.realtimeSinceStartup < endTime;
	}

	// un tocco sul messaggio lo salta, se lo step lo permette
	void OnClick()
	{
		Level.ActiveLevel.ifCanSkipCurrentMessage();
	}
}
