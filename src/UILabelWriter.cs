/*
 * Writes a text into the UILabel of its object, at once or letter by letter like a typewriter.
 * It runs on real time, so it also writes while Time.timeScale is zero. An NGUI tag such as
 * [b] or [7CFC00] is written whole.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UILabelWriter : MonoBehaviour
{
	public float CharsPerSecond = 40;

	private UILabel label;
	private string messageText = string.Empty;
	private float startTime;
	private bool writing;

	public void setText(string text, bool animated)
	{
		if (label == null)
			label = GetComponent<UILabel>();

		messageText = text ?? string.Empty;
		startTime = Time.realtimeSinceStartup;
		writing = animated;
		label.text = animated ? string.Empty : messageText;
	}

	void Update()
	{
		if (!writing)
			return;

		int numChars = Mathf.FloorToInt((Time.realtimeSinceStartup - startTime) * CharsPerSecond);
		if (numChars >= messageText.Length)
		{
			numChars = messageText.Length;
			writing = false;
		}
		else if (numChars > 0)
		{
			int tagOpen = messageText.LastIndexOf('[', numChars - 1);
			if (tagOpen >= 0 && messageText.IndexOf(']', tagOpen) >= numChars)
				numChars = messageText.IndexOf(']', tagOpen) + 1;
		}
		label.text = messageText.Substring(0, numChars);
	}
}
