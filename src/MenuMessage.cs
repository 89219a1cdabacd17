/*
 * Types a message into Label one character at a time at CharsPerSecond after an optional delay,
 * plays the attached AudioSource while characters are still appearing unless the game is paused,
 * and clears and deactivates itself once the duration has passed. It uses real time, so the time
 * scale does not slow it.
 */
using UnityEngine;

public class MenuMessage : MonoBehaviour
{
    public UILabel Label;
    public UISprite Background;
    private string messageText;
    private float timeElapsed;
    private float delay;
    private float duration;
    private float lastTime;
    public float CharsPerSecond = 40;

    void Update()
    {
        float dt = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;

        timeElapsed += dt;
        
        if (timeElapsed >= delay)
        {
            if (timeElapsed < duration)
            {
                int numChars = messageText.Length;
                // At 40 characters per second, 0.5 s past the delay shows 20 characters; once the
                // whole text is out the sound stops.
                if (Mathf.FloorToInt((timeElapsed-delay) * CharsPerSecond) < numChars)
                {
                    numChars = Mathf.FloorToInt((timeElapsed - delay) * CharsPerSecond);
                    if (!Master.Paused)
                    {
                        if (!transform.GetComponent<AudioSource>().isPlaying)
                            transform.GetComponent<AudioSource>().Play();
                    }
                    else if (transform.GetComponent<AudioSource>().isPlaying)
                        transform.GetComponent<AudioSource>().Stop();
                }
                else if(transform.GetComponent<AudioSource>().isPlaying)
                    transform.GetComponent<AudioSource>().Stop();
                // Skipped at zero characters; the label was already emptied by DisplayMessage.
                if (numChars > 0)
                    Label.text = messageText.Substring(0, numChars);
            }
            else
            {
                Label.text = string.Empty;
                gameObject.SetActive(false);
            }
        }
    }

    public void DisplayMessage(string messageText, float duration)
    {
        gameObject.SetActive(true);
        lastTime = Time.realtimeSinceStartup;
        timeElapsed = 0f;
        delay = 0f;
        this.messageText = messageText;
        // A duration of zero or less becomes 2000 seconds, leaving the message up.
        this.duration = duration > 0f ? duration : 2000f;
        Label.text = string.Empty;
    }

    public void DisplayMessage(string messageText, float duration, float delay)
    {
        gameObject.SetActive(true);
        lastTime = Time.realtimeSinceStartup;
        timeElapsed = 0f;
        this.delay = delay;
        this.messageText = messageText;
        // Here the duration counts from the end of the delay, so the delay is added to it.
        this.duration = duration > 0f ? duration + delay : 2000f;
        Label.text = string.Empty;
    }
}
