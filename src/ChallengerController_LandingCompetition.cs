/*
 * Scores a landing as the sum of four parts, each worth 0 to 10000 points. Two parts are taken
 * once at touchdown: the distance from the target object and the descent rate. Two more are taken
 * when the aircraft stops at the scenario airport: the time since start and the rollout distance
 * since touchdown. The shown score eases toward the real total each frame, and the latest
 * breakdown is shown in addValue. The inherited fly-path Update keeps running until the aircraft
 * stops at the right airport. The challenge completes 3 seconds after that.
 */
using UnityEngine;

public class ChallengerController_LandingCompetition : ChallengerController_FlyPath {
    private bool alreadyTouch;
    public int pointForVerticalSpeed;
    public int pointForHitPoint;
    public int pointForFastLand;
    public int pointForShorterLand;

    public ChallengerController_LandingCompetition()
        : base()
    { }

    public override void Init(ChallengerBase _challenger) {
        base.Init(_challenger);
    }

    /// <summary>
    /// Linear score, 10000 at value 0 falling to 0 at value max. For example, a value of 25 against
    /// max 100 gives 10000 - 2500 = 7500. Values at or above max give 0, and negative values clamp
    /// to 10000.
    /// </summary>
    private int calculatePoint(float value, float max) {
        return (int)Mathf.Clamp(10000 - ((value / max) * 10000), 0, 10000);
    }

    public override void Update() {
        // Moves the shown score a fraction 3·deltaTime of the way toward point each frame. It
        // snaps to point once the remaining gap is under 1 (or negative), so the easing ends.
        float lerp = Mathf.Lerp(pointshowed, point, Time.deltaTime * 3);
        if (point - lerp < 1)
            lerp = point;
        if (lerp != pointshowed) {
            pointshowed = lerp;
            formatValue(pointshowed, guiChallenger.currentValue);
            if (pointshowed < point)
                guiChallenger.addValue.text = lastIncrement;
            else
                guiChallenger.addValue.text = string.Empty;
        }

        // alreadyTouch makes the touchdown scoring run only once per challenge.
        if (!alreadyTouch) {
            // With no target object the distance stays 9999, which falls into the branch below
            // that awards zero hit points.
            float hitPoint = 9999;
            if (ChallengerObjectTarget.instance != null)
                hitPoint = Vector3.Distance(ChallengerObjectTarget.instance.transform.position, aircraft.transform.position);

            if (hitPoint < 500f) {
                // The live distance and descent readout only replaces addValue when the shown
                // score is not still easing.
                if (lerp == pointshowed)
                    guiChallenger.addValue.text = ChallengerBase.formatValue(hitPoint, ChallengerBase.ChallengerType.HitPoint) + "\n" + ChallengerBase.formatValue(-StateManager.ActiveStateManager.VerticalSpeed, ChallengerBase.ChallengerType.SoftLand);
                if (aircraft.Stato == eAereoState.ATERRA) {
                    // Resetting distanceFlied at touchdown makes the later shorterLand value
                    // measure only the rollout from first contact.
                    StateManager.ActiveStateManager.distanceFlied = 0f;
                    float rate = -StateManager.ActiveStateManager.VerticalSpeed;
                    // Full scale is 100 for distance and 20 for descent rate. For example, a
                    // descent rate of 5 scores 10000 - 2500 = 7500.
                    pointForHitPoint = calculatePoint(hitPoint, 100f);
                    pointForVerticalSpeed = calculatePoint(rate, 20f);
                    alreadyTouch = true;
                    guiChallenger.addValue.text = lastIncrement = ChallengerBase.formatValue(hitPoint, ChallengerBase.ChallengerType.HitPoint) + "\n(" + ChallengerBase.formatValue(pointForHitPoint, ChallengerBase.ChallengerType.FlyPath) + ")\n" + ChallengerBase.formatValue(-StateManager.ActiveStateManager.VerticalSpeed, ChallengerBase.ChallengerType.SoftLand)
                    + "\n(" + ChallengerBase.formatValue(pointForVerticalSpeed, ChallengerBase.ChallengerType.FlyPath) + ") ";
                    point += pointForHitPoint + pointForVerticalSpeed;
                }
            } else {
                if (aircraft.Stato == eAereoState.ATERRA) {
                    StateManager.ActiveStateManager.distanceFlied = 0f;
                    float rate = -StateManager.ActiveStateManager.VerticalSpeed;
                    pointForHitPoint = 0;
                    pointForVerticalSpeed = calculatePoint(rate, 20f);
                    alreadyTouch = true;
                    guiChallenger.addValue.text = lastIncrement = ChallengerBase.formatValue(hitPoint, ChallengerBase.ChallengerType.HitPoint) + "\n(" + ChallengerBase.formatValue(pointForHitPoint, ChallengerBase.ChallengerType.FlyPath) + ")\n" + ChallengerBase.formatValue(-StateManager.ActiveStateManager.VerticalSpeed, ChallengerBase.ChallengerType.SoftLand)
                    + "\n(" + ChallengerBase.formatValue(pointForVerticalSpeed, ChallengerBase.ChallengerType.FlyPath) + ") ";
                    point += pointForHitPoint + pointForVerticalSpeed;
                }
            }
        }

        // landed is set once the aircraft stops at the scenario airport. After that, only the
        // 3-second wait to completion runs.
        if (!landed) {
            if (aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR) {
                if (aircraft.AtterratoIn.Equals(challenger.scenario.airportIdent)) {
                    // The time score includes a fixed 2-second offset on top of the time since
                    // startTime, scored against 180. For example, 88 s elapsed gives 90, which
                    // scores 5000.
                    float fastTime = Time.time - startTime + 2;
                    float shorterLand = StateManager.ActiveStateManager.distanceFlied;

                    Debug.Log("Time:" + fastTime + " distance:" + shorterLand);
                    pointForShorterLand = calculatePoint(shorterLand, 3000f);
                    pointForFastLand = calculatePoint(fastTime, 180f);
                    guiChallenger.addValue.text = lastIncrement = ChallengerBase.formatValue(fastTime, ChallengerBase.ChallengerType.FastLand) + "\n(" + ChallengerBase.formatValue(pointForFastLand, ChallengerBase.ChallengerType.FlyPath) + ")\n" + ChallengerBase.formatValue(shorterLand, ChallengerBase.ChallengerType.ShorterLand)
                        + "\n(" + ChallengerBase.formatValue(pointForShorterLand, ChallengerBase.ChallengerType.FlyPath) + ") ";

                    landTime = Time.time;
                    // Adds the last two parts to point and records the total as finalValue in one
                    // chained assignment. The colour then compares that total with the target.
                    finalValue = point += pointForShorterLand + pointForFastLand;
                    if (finalValue >= currentTargetValue)
                        guiChallenger.currentValue.color = Color.green;
                    else
                        guiChallenger.currentValue.color = Color.red;
                    landed = true;
                } else {
                    // Stopped at a different airport: the live time and distance readout
                    // continues, and the base scoring carries on.
                    if (alreadyTouch) {
                        float fastTime = Time.time - startTime + 2;
                        float shorterLand = StateManager.ActiveStateManager.distanceFlied;
                        guiChallenger.addValue.text = ChallengerBase.formatValue(fastTime, ChallengerBase.ChallengerType.FastLand) + "\n" + ChallengerBase.formatValue(shorterLand, ChallengerBase.ChallengerType.ShorterLand);
                    }
                    base.Update();
                }
            } else {
                if (alreadyTouch) {
                    float fastTime = Time.time - startTime + 2;
                    float shorterLand = StateManager.ActiveStateManager.distanceFlied;
                    guiChallenger.addValue.text = ChallengerBase.formatValue(fastTime, ChallengerBase.ChallengerType.FastLand) + "\n" + ChallengerBase.formatValue(shorterLand, ChallengerBase.ChallengerType.ShorterLand);
                }
                base.Update();
            }
        } else {
            if (Time.time > landTime + 3)
                isCompleted = true;
        }
    }

    /// <summary>
    /// Every point award that goes through this override is divided by 3 with integer division. For
    /// example, 100 becomes 33.
    /// </summary>
    public override void addPoint(int newPoint) {
        base.addPoint(newPoint / 3);
    }
}
