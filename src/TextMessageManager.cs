/*
 * Describes on-screen messages and shows them through Manager.instance.GUIMessage.
 * TextMessageEntity holds a localized text, a display duration and an expression sprite name.
 * TextMessagePool cycles through a fixed set of them, keeping a minimum gap and showing one only
 * while no other message is being processed.
 */
using UnityEngine;

using System;

#region DATA

public class TextMessageEntity
{
    public enum Expression
    {
        Normal
    };

    public static string DefaultExpression = "co_normal";

    /// <summary>
    /// Indexes by the enum's ordinal, so Normal (0) gives "co_normal".
    /// </summary>
    public static string getSpriteNameFromExpression(Expression expression)
    {
        String[] expressionsAryStr = new string[] { "co_normal", "empty" };
        return expressionsAryStr[(int)expression];
    }

    public enum MessageUrgency { Normal, Moderate, Priority };
    public MessageUrgency urgency = MessageUrgency.Normal;

    public string            text = string.Empty;
    public float             duration = 6.0f;
    public string            expression = string.Empty;
	public bool              hideAtEnd = true;

    public static TextMessageEntity CreateLocalized(String _text, float _duration)
    {
        return CreateLocalized(_text, Expression.Normal, MessageUrgency.Normal, _duration);
    }

    /// <summary>
    /// A duration of -1 means the duration is derived from the localized length with integer
    /// division. 45 characters give 3 + 3 = 6 s and 44 give 5 s; in Chinese, 20 characters give 6 +
    /// 2 = 8 s. An empty key gives empty text and 6 s, and any other duration overrides the derived
    /// one.
    /// </summary>
    public static TextMessageEntity CreateLocalized(
        String _text, 
        Expression _expression = Expression.Normal, 
        MessageUrgency _urgency = MessageUrgency.Normal, 
        float _duration = -1, 
        bool _hideAtEnd = false)
    {
        var ret = new TextMessageEntity();
        if (string.IsNullOrEmpty(_text))
        {
            ret.text = string.Empty;
            ret.duration = 6.0f;
        }
        else
        {
            ret.text = Localization.Get(_text);
            ret.duration = 3 + (float)(ret.text.Length / 15);
            if (Localization.language.Equals("chinese",StringComparison.InvariantCultureIgnoreCase))
                ret.duration = 6 + (float)(ret.text.Length / 9);
        }
        if (_duration != -1)
            ret.duration = _duration;
        ret.urgency = _urgency;
        ret.expression = getSpriteNameFromExpression(_expression);
		ret.hideAtEnd = _hideAtEnd;
        return ret;
    }

    public void Show()
    {
        Manager.instance.GUIMessage.DisplayMessage(this.text, this.duration, this.expression, this.hideAtEnd);
    }
}

public class TextMessagePool
{
    GUIMessage guiMessage;
    TextMessageEntity[] messages;
    public float minSecondsBetweenMessage;
    float nextValidTimeToShowMessage;
    int nextMessageIndex;
    /// <summary>
    /// nextMessageIndex starts at 0, so the first message shown is the first one passed in.
    /// </summary>
    public TextMessagePool(float _minSecondsBetweenMessage, params TextMessageEntity[] _messages)
    {
        guiMessage = Manager.instance.GUIMessage;
        this.messages = _messages;
        this.minSecondsBetweenMessage = _minSecondsBetweenMessage;
        this.nextValidTimeToShowMessage = 0.0f;
    }

    /// <summary>
    /// The first call sets the next valid time to now, so it can show at once. After each show the
    /// index wraps (0, 1, 2, 0 for three messages), and the next show waits
    /// minSecondsBetweenMessage. The pool needs at least one message.
    /// </summary>
    public bool ShowIfCan()
    {
        var AllMessages = messages;

        if (this.nextValidTimeToShowMessage == 0)
            this.nextValidTimeToShowMessage = Time.time;
        if (Time.time < this.nextValidTimeToShowMessage)
            return false;
        if (guiMessage.isProcessingAMessage())
            return false;
        AllMessages[nextMessageIndex].Show();
        nextMessageIndex = (nextMessageIndex + 1) % (AllMessages.Length);
        nextValidTimeToShowMessage = Time.time + minSecondsBetweenMessage;
        return true;
    }
}

#endregion
