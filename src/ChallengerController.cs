/*
 * Runs one timed flight challenge and its on-screen panel, and serves as the base that each
 * specific challenge subclasses. Init copies the challenge's targets, picks the first medal target
 * from the stored record and starts the clock. The subclasses' Update then measures the flight and
 * sets finalValue. They compare finalValue with currentTargetValue to colour the score, and call
 * base.Update for the countdown while the challenge is still running. Save stores finalValue as
 * the last play, and as a new record when the challenge ranks it above the old one.
 */
using UnityEngine;

public class ChallengerController  {

    protected ChallengerBase challenger;
    /// <summary>
    /// Shared with the challenge: Init writes lastRecord and lastPlay into it, and setNextTarget
    /// reads the bronze, silver and gold thresholds from it.
    /// </summary>
    protected ChallengerTargets targets;
    public bool isCompleted = false;

    protected float startTime;
    /// <summary>
    /// Starts at -1 so that any real reading is larger; the altitude and speed subclasses update it
    /// only when a new value exceeds it.
    /// </summary>
    public float currentValue = -1;
    /// <summary>
    /// Score of the finished run; subclasses set it and Save reads it.
    /// </summary>
    public float finalValue = 0;
    /// <summary>
    /// Threshold the current score is judged against. Subclasses turn the score green when it meets
    /// this, and the direction of the comparison depends on the challenge.
    /// </summary>
    protected float currentTargetValue;
    protected Aircraft aircraft;
    protected GUI_Challenger guiChallenger;

    [System.Obsolete("Usare il nuovo sistema di comparazione delle sfide!")]
    public bool greatesIsBetter = true;

    public enum CapType { Bronze=0, Silver=1, Gold=2 }

    public virtual void Init(ChallengerBase _challenger) {
        challenger = _challenger;
        targets = challenger.targets;
        // Keeps the record as it stood before this run, and marks lastPlay with -1 as the 'not yet
        // played' value before any score exists.
        targets.lastRecord = targets.userRecord;
        targets.lastPlay = -1;
        aircraft = Level.ActiveLevel.ActiveAircraft;
        guiChallenger = Manager.instance.guiChallenger;
        // guiChallenger must be assigned before setNextTarget, because setCap and formatValue both
        // write to its widgets.
        guiChallenger.gameObject.SetActive(true);

        setNextTarget();

        guiChallenger.currentValue.text = string.Empty;
        guiChallenger.addValue.text = string.Empty;

        if (challenger.timeLimit == 0)
        {
            //è una sfida senza limiti di tempo
            guiChallenger.timeLabel.gameObject.SetActive(false);
        }
        // Taken last, so setup time isn't counted. Every elapsed-time formula in this file and the
        // subclasses measures from here.
        startTime = Time.time;
    }

    public virtual void Save()
    {
        Debug.Log("Challenger controller call save, finalValue:" + finalValue + " lastRecord:" + targets.userRecord+ " device:" + SystemInfo.deviceType);
        // The last play is recorded even when it isn't a record. A new record is written only when
        // compareValue puts finalValue ahead of userRecord.
        challenger.targets.lastPlay = finalValue;

        if (challenger.compareValue(finalValue, targets.userRecord) > 0)
        {
            challenger.SaveLastValue(finalValue);
        }
    }

    protected virtual void setCap(CapType capType)
    {
        if (capType==CapType.Bronze)
        {
            guiChallenger.capSprite.spriteName = "Airplane_1";
        }
        if (capType == CapType.Silver)
        {
            guiChallenger.capSprite.spriteName = "Airplane_2";
        }
        if (capType == CapType.Gold)
        {
            guiChallenger.capSprite.spriteName = "Airplane_3";
        }
    }
    /// <summary>
    /// Same medal ladder as the parameterless overload, but driven by a live score instead of the
    /// stored record; used when a running score crosses its target. Example with greater-is-better
    /// and bronze 100, silver 200, gold 300: a score of 250 shows the gold cap and targets 300, and
    /// a score of 350 targets 350 itself.
    /// </summary>
    protected virtual void setNextTarget(float currentValue)
    {
        if (greatesIsBetter)
        {
            Debug.Log("Greater is better");
            if (currentValue >= targets.gold)
            {
                setCap(CapType.Gold);

                currentTargetValue = currentValue;
                formatValue(currentTargetValue, guiChallenger.targetValue);
            }
            else if (currentValue >= targets.silver)
            {
                setCap(CapType.Gold);

                currentTargetValue = targets.gold;
                formatValue(targets.gold, guiChallenger.targetValue);
            }
            else if (currentValue >= targets.bronze)
            {
                setCap(CapType.Silver);
                currentTargetValue = targets.silver;
                formatValue(targets.silver, guiChallenger.targetValue);
            }
            else
            {
                setCap(CapType.Bronze);
                currentTargetValue = targets.bronze;
                formatValue(targets.bronze, guiChallenger.targetValue);
            }
        }
        else
        {
            // With lower-is-better, -1 means no value yet; without this check it would pass the <=
            // gold test.
            if (currentValue == -1)
            {
                setCap(CapType.Bronze);
                currentTargetValue = targets.bronze;
                formatValue(targets.bronze, guiChallenger.targetValue);
            }
            else if (currentValue <= targets.gold)
            {
                setCap(CapType.Gold);

                currentTargetValue = currentValue;
                formatValue(currentValue, guiChallenger.targetValue);
            }
            else if (currentValue <= targets.silver)
            {
                setCap(CapType.Gold);

                currentTargetValue = targets.gold;
                formatValue(targets.gold, guiChallenger.targetValue);
            }
            else if (currentValue <= targets.bronze)
            {
                setCap(CapType.Silver);
                currentTargetValue = targets.silver;
                formatValue(targets.silver, guiChallenger.targetValue);
            }
            else
            {
                setCap(CapType.Bronze);
                currentTargetValue = targets.bronze;
                formatValue(targets.bronze, guiChallenger.targetValue);
            }
        }
    }
    /// <summary>
    /// Picks the starting cap and target from the user's saved record. Past gold, the record itself
    /// becomes the target to beat. Between thresholds, the next higher medal's value becomes the
    /// target.
    /// </summary>
    protected virtual void setNextTarget() {
        if (greatesIsBetter)
        {
            Debug.Log("Greater is better");
            if (targets.userRecord >= targets.gold)
            {
                setCap(CapType.Gold);

                currentTargetValue = targets.userRecord;
                formatValue(targets.userRecord, guiChallenger.targetValue);
            }
            else if (targets.userRecord >= targets.silver)
            {
                setCap(CapType.Gold);

                currentTargetValue = targets.gold;
                formatValue(targets.gold, guiChallenger.targetValue);
            }
            else if (targets.userRecord >= targets.bronze)
            {
                setCap(CapType.Silver);
                currentTargetValue = targets.silver;
                formatValue(targets.silver, guiChallenger.targetValue);
            }
            else
            {
                setCap(CapType.Bronze);
                currentTargetValue = targets.bronze;
                formatValue(targets.bronze, guiChallenger.targetValue);
            }
        }
        else
        {
            // A record of -1 means the challenge was never completed, so the first goal is bronze.
            if (targets.userRecord == -1)
            {
                setCap(CapType.Bronze);
                currentTargetValue = targets.bronze;
                formatValue(targets.bronze, guiChallenger.targetValue);
            }
            else if (targets.userRecord <= targets.gold)
            {
                setCap(CapType.Gold);

                currentTargetValue = targets.userRecord;
                formatValue(targets.userRecord, guiChallenger.targetValue);
            }
            else if (targets.userRecord <= targets.silver)
            {
                setCap(CapType.Gold);

                currentTargetValue = targets.gold;
                formatValue(targets.gold, guiChallenger.targetValue);
            }
            else if (targets.userRecord <= targets.bronze)
            {
                setCap(CapType.Silver);
                currentTargetValue = targets.silver;
                formatValue(targets.silver, guiChallenger.targetValue);
            }
            else
            {
                setCap(CapType.Bronze);
                currentTargetValue = targets.bronze;
                formatValue(targets.bronze, guiChallenger.targetValue);
            }
        }
	}
    /// <summary>
    /// The challenge object does the text formatting. The label is reassigned only when its text
    /// changes, so calling this every frame doesn't keep resetting identical text.
    /// </summary>
    public virtual void formatValue(float value,UILabel label) {
        string newText = challenger.formatValue(value);
        if (!label.text.Equals(newText))
        {
            label.text = newText;
        }
	}

    public int getResidualTime() {
        // Two seconds are added to elapsed time, and the cast truncates toward zero. Example: a
        // limit of 60 with 10.5 s elapsed gives 60 - 12.5 = 47.5, which becomes 47.
        int residualTime = (int)(challenger.timeLimit - (Time.time - startTime + 2));
		return residualTime;
	}

    protected virtual void formatTime() {
        int residualTime = getResidualTime();
		// Because truncation turns values between -1 and 0 into 0, this triggers only once the
		// remainder reaches -1. The run is invalidated before the game-over call, and the label
		// then shows 00:00.
		if(residualTime<0){
			residualTime=0;
			challenger.InvalidLastPlay();
            Level.ActiveLevel.GameOver(Localization.Get("challenge_failfor_time"));
			
		}
		
		// Example: 125 seconds gives 2 and 5, shown as "02:05".
		int minute = residualTime / 60;
		int second = residualTime % 60;
		
		
		string value=string.Format("{0:00}:{1:00}", minute,second);
		// Runs once per displayed second, so each beep below ten seconds plays once. Zero plays
		// the panel's own sound, the other seconds play the label's sound, and the label stays
		// red.
		if(!value.Equals(guiChallenger.timeLabel.text)){
			guiChallenger.timeLabel.text=value;
			if(residualTime<10){
                if (residualTime == 0)
                {
				    guiChallenger.audio.Play();
                }
                else
                {
                    guiChallenger.timeLabel.audio.Play();
                }
				guiChallenger.timeLabel.color=Color.red;
			}
		}
	}
	
    public virtual void Update()
    {
        // Challenges with no time limit never count down or time out here.
        if (challenger.timeLimit > 0)
        {
            formatTime();
        }
	}
	
}
