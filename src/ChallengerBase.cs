/*
 * Defines the game's fixed catalog of challenges and the rules for scoring them. getAllChallengers
 * builds every challenge once into a static cache, and each constructor reads the player's stored
 * record from PlayerPrefs. getChallenger, getChallengers and getBestOf all query that cache. A
 * challenge's ChallengerType decides whether lower or higher values win (compareValue), how a raw
 * value is shown to the player (formatValue) and how it becomes an integer leaderboard score
 * (scoredValue). The star members compare the stored record against three thresholds, and
 * SaveLastValue persists a new value and, for online challenges, submits it to the market's
 * leaderboard. ResetAll drops the cache so the next query rebuilds it and re-reads every stored
 * record.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each instance holds one challenge's fixed setup (type, limit, aircraft state, scenario, weather,
/// thresholds) plus the player's record. The record lives in targets and is kept in step with
/// PlayerPrefs under a key built from the ID.
/// </summary>
public class ChallengerBase

	{
	/// <summary>
	/// Four-character code read as two parts. The first two characters are the group that
	/// getChallengers matches on, and the rest is parsed into index. For "0412" the group is "04"
	/// and index is 12.
	/// </summary>
	public string challengerID;
	/// <summary>
	/// Set only in the constructor, to the numeric value of the characters after the first two of
	/// challengerID.
	/// </summary>
	public int index;
	public ChallengerType challengerType;
	/// <summary>
	/// Comes from the constructor's optional argument, 0 when omitted; catalog entries use the
	/// values 0 through 3. Nothing in this class reads it.
	/// </summary>
	public int subType;
	/// <summary>
	/// Only online challenges get googleLeaderboardId resolved and have scores submitted by
	/// SaveLastValue.
	/// </summary>
	public bool isOnline;
	/// <summary>
	/// A fixed prefix plus challengerID. It is the PlayerPrefs key for the stored record and, on
	/// the AMAZON market path, also the leaderboard ID passed to Social.ReportScore.
	/// </summary>
	string challengerSign;
	/// <summary>
	/// Set only when isOnline is true and the ID is one of the six mapped in the constructor;
	/// otherwise null, which makes SaveLastValue skip the GOOGLE submission.
	/// </summary>
	string googleLeaderboardId;
	/// <summary>
	/// Every constructor call overwrites this with _aircraft, which defaults to the same code, so
	/// entries that omit the argument keep it.
	/// </summary>
	public string aircraft = "R340";
	public ChallengerScenario scenario;
    /// <summary>
    /// Limit as passed by the catalog, for example 240, 480 or 240*4 = 960; the constructor always
    /// replaces this initializer.
    /// </summary>
    public float timeLimit = 10f;
    /// <summary>
    /// Holds the three medal thresholds plus userRecord and lastRecord. A userRecord of -1 means no
    /// record has been stored, and compareValue, formatValue and triedAlmostOne all treat -1 that
    /// way.
    /// </summary>
    public ChallengerTargets targets;
	/// <summary>
	/// Resolved once in the constructor by passing scenario.airportIdent to MngMain.getAirport.
	/// </summary>
	public MngAirport airport;
	/// <summary>
	/// Replaced by the _aircraftState argument in the constructor, so this default object is never
	/// kept.
	/// </summary>
	public ChallengerAircraftState aircraftState = new ChallengerAircraftState (true, true);
	/// <summary>
	/// Replaced by the _weatherCondition argument in the constructor, so this default is never
	/// kept.
	/// </summary>
	public ChallengerWeatherCondition weatherCondition = new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0);

	/// <summary>
	/// Step order matters: challengerID must be set before index and challengerSign are derived
	/// from it, and challengerSign before the stored record is read. Int32.Parse throws if the ID
	/// is shorter than three characters or its tail is not numeric. PlayerPrefs.GetFloat returns
	/// the -1 default when nothing was saved, so a never-played challenge starts with both records
	/// at -1.
	/// </summary>
	public ChallengerBase (ChallengerType _challengerType, float _timeLimit, ChallengerAircraftState _aircraftState, ChallengerScenario _scenario, ChallengerWeatherCondition _weatherCondition, ChallengerTargets _targets, string _id, int _subtype = 0, bool _isOnline = false, string _aircraft = "R340") {
		aircraft = _aircraft;
		challengerID = _id;
		// Substring(2) drops the group: "0412" gives "12" and index 12, while "0500" gives "00"
		// and index 0.
		index = Int32.Parse(challengerID.Substring(2));
		challengerType = _challengerType;
		timeLimit = _timeLimit;
		aircraftState = _aircraftState;
		scenario = _scenario;
		weatherCondition = _weatherCondition;
		targets = _targets;
		subType = _subtype;
		isOnline = _isOnline;
		challengerSign = "grp.extremelandings.challenge_" + challengerID;
		// The chained assignment gives userRecord and lastRecord the same stored value. Later,
		// InvalidLastPlay and SaveLastValue change only userRecord, so lastRecord keeps the value
		// from construction.
		targets.lastRecord = targets.userRecord = PlayerPrefs.GetFloat (challengerSign, -1);
		// Requires a non-null scenario, since the airport is looked up by the ident string it
		// carries.
		airport = MngMain.getAirport (scenario.airportIdent);

		// Offline challenges leave googleLeaderboardId at its null default. In the catalog,
		// exactly the six IDs matched below are built with isOnline true, so each online entry
		// resolves an ID.
		if (isOnline) {
			// Matches on the whole ID string, so only an exact four-character match resolves a
			// leaderboard.
			switch (challengerID) {
			case "0100":
				googleLeaderboardId = "LEADERBOARD_ID_0100";
				break;
			case "0200":
				googleLeaderboardId = "LEADERBOARD_ID_0200";
				break;
			case "0300":
				googleLeaderboardId = "LEADERBOARD_ID_0300";
				break;
			case "0400":
				googleLeaderboardId = "LEADERBOARD_ID_0400";
				break;
			case "0401":
				googleLeaderboardId = "LEADERBOARD_ID_0401";
				break;
			case "0402":
				googleLeaderboardId = "LEADERBOARD_ID_0402";
				break;
			// An online challenge whose ID is not listed gets null, and SaveLastValue then submits
			// nothing for it on the GOOGLE market.
			default:
				googleLeaderboardId = null;
				break;
			}
		}
	}

	/// <summary>
	/// Formats with this challenge's own type; the static overload below holds the per-type units
	/// and placeholders.
	/// </summary>
	public string formatValue(float value) {
		return formatValue (value, this.challengerType);
	}

	/// <summary>
	/// The type drives three switches in this class: the lower-is-better set shared by compareValue
	/// and getBestOf, the unit conversion in formatValue, and the scaling in scoredValue. Those
	/// switches name members explicitly, so adding a member means placing it in each of them.
	/// </summary>
	public enum ChallengerType
	{
		HitPoint,
		ShorterLand,
		FastLand,
		SoftLand,
		FastTimeTakeOff,
		FastTakeOff,
		HighPoint,
		FastSpeed,
		LateTakeOff,
		FlyPath,
		LowFly,
		Planing,
		TakeOffAndLanding,
		HedgeHopping,
		LandingCompetition,
		Airport2Airport,
		StopHere
	}

	/// <summary>
	/// Scans cached challenges of the given type that have a stored record and keeps the best one,
	/// using the same lower-or-higher rule as compareValue, then formats it. If none has been
	/// tried, best stays -1 and the type's dashed placeholder comes back. Example: FastLand records
	/// 95.5 and 88 keep the minimum 88, shown as "01:28.000".
	/// </summary>
	public static string getBestOf(ChallengerBase.ChallengerType challengerType) {
		float best = -1f;
		// Builds the catalog first if the cache is empty. triedAlmostOne drops entries whose
		// userRecord is -1, so an untried -1 can never win the minimum search.
		var tried = getAllChallengers ().Where (a => a.challengerType == challengerType && a.triedAlmostOne);
		// Count() enumerates the filter; when it is zero no branch runs and the -1 start value is
		// formatted as the placeholder.
		if (tried != null && tried.Count() > 0) {
			switch (challengerType) {
			// This case list must match the one in compareValue; otherwise the best value shown
			// here could disagree with the record that earns medals.
			case ChallengerBase.ChallengerType.HitPoint:
			case ChallengerBase.ChallengerType.ShorterLand:
			case ChallengerBase.ChallengerType.FastLand:
			case ChallengerBase.ChallengerType.SoftLand:
			case ChallengerBase.ChallengerType.FastTimeTakeOff:
			case ChallengerBase.ChallengerType.FastTakeOff:
			case ChallengerBase.ChallengerType.TakeOffAndLanding:
			case ChallengerBase.ChallengerType.HedgeHopping:
			case ChallengerBase.ChallengerType.Airport2Airport:
			case ChallengerBase.ChallengerType.StopHere:
				 // Start at the largest float so the first tried record always replaces it.
				 best = float.MaxValue;
				 foreach (ChallengerBase combat in tried) {
					if (combat.targets.userRecord < best)
						best = combat.targets.userRecord;
				}
				break;
			default:
				 // Higher-is-better types start at the lowest float. The filter guarantees no -1
				 // record takes part.
				 best = float.MinValue;
				foreach (ChallengerBase combat in tried) {
					if (combat.targets.userRecord > best)
						best = combat.targets.userRecord;
				}
				break;
		}
		}
		return formatValue (best, challengerType);
	}

	/// <summary>
	/// Turns a stored value into display text. Time types print minutes, seconds and milliseconds.
	/// Speeds, distances and heights are divided into knots, nautical miles or feet, so stored
	/// values are meters per second and meters. Point types print whole numbers. An exact -1 gives
	/// a dashed placeholder in every named case. Numeric text is formatted with Master.AppCulture,
	/// so decimal and group separators follow that culture.
	/// </summary>
	public static string formatValue(float value, ChallengerType challengerType) {
		switch (challengerType) {
		case ChallengerBase.ChallengerType.FastLand:
		case ChallengerBase.ChallengerType.FastTimeTakeOff:
		case ChallengerBase.ChallengerType.TakeOffAndLanding:
		case ChallengerBase.ChallengerType.Airport2Airport:
		case ChallengerBase.ChallengerType.StopHere:
			if (value == -1)
				return "--:--.--";
			// For 75.25: minutes = 1, seconds = (int)(75.25 % 60) = 15, and millis = (int)(0.25 *
			// 1000) = 250, giving "01:15.250". Minutes are not capped, so 3725 gives "62:05.000".
			int minutes = (int)(value / 60);
			int seconds = (int)(value % 60);
			// value % 1 keeps only the fraction, and the int cast truncates it. With float
			// rounding, the millisecond count can land one below the written decimal.
			int millis = (int)((value % 1) * 1000);
			return String.Format ("{0:00}:{1:00}.{2:000}",minutes, seconds, millis);
		case ChallengerBase.ChallengerType.FastSpeed:
			if (value == -1)
				return "--.-- kn";
			// 0.514444 is meters per second in one knot, so 180.055 shows as "350.00 kn".
			return String.Format (Master.AppCulture, "{0:N2} kn", value / 0.514444f);
		case ChallengerBase.ChallengerType.LowFly:
		case ChallengerBase.ChallengerType.Planing:
			if (value == -1)
				return "--.-- nm";
			// 1852 is meters per nautical mile, so 18520 shows as "10.00 nm".
			return String.Format (Master.AppCulture, "{0:N2} nm", value / 1852f);
		case ChallengerBase.ChallengerType.HitPoint:
		case ChallengerBase.ChallengerType.ShorterLand:
		case ChallengerBase.ChallengerType.FastTakeOff:
		case ChallengerBase.ChallengerType.HighPoint:
		case ChallengerBase.ChallengerType.LateTakeOff:
		case ChallengerBase.ChallengerType.HedgeHopping:
			if (value == -1)
				return "--.-- ft";
			// 0.3048 is meters per foot: 18.288 shows as "60.00 ft", and 609.6 as 2000.00 ft with
			// the culture's group separator.
			return String.Format (Master.AppCulture, "{0:N2} ft", value / 0.3048f);
		case ChallengerBase.ChallengerType.SoftLand:
			if (value == -1)
				return "--.-- ft/s";
			// Same meters-to-feet divisor applied to a rate: 3.048 shows as "10.00 ft/s".
			return String.Format (Master.AppCulture, "{0:N2} ft/s", value / 0.3048f);
		case ChallengerBase.ChallengerType.FlyPath:
		case ChallengerBase.ChallengerType.LandingCompetition:
			if (value == -1)
				return "------ pt";
			// N0 rounds to a whole number with group separators and applies no unit conversion.
			return String.Format (Master.AppCulture, "{0:N0} pt", value);
		default:
			// Each declared type has a case above, so only a value outside the enum's members
			// reaches this; it has no -1 placeholder.
			return String.Format(Master.AppCulture, "{0:N2}", value);
		}
	}

	/// <summary>
	/// Turns a stored value into the integer sent to leaderboards. Most types apply formatValue's
	/// unit conversion and then multiply by 100, keeping two decimals of the displayed figure
	/// before truncation. Point types are cast without scaling. A -1 record scores 0, except in the
	/// time types, which have no -1 test.
	/// </summary>
	public static long scoredValue(float value, ChallengerType challengerType) {
		switch (challengerType) {
		case ChallengerBase.ChallengerType.FastLand:
		case ChallengerBase.ChallengerType.FastTimeTakeOff:
		case ChallengerBase.ChallengerType.TakeOffAndLanding:
		case ChallengerBase.ChallengerType.Airport2Airport:
		case ChallengerBase.ChallengerType.StopHere:
			// 75.25 seconds becomes 7525, and 90 becomes 9000; a -1 value here becomes -100.
			return (long)(value * 100);
		case ChallengerBase.ChallengerType.FastSpeed:
			if (value == -1)
				return 0;
			// The long cast truncates toward zero, so a knot figure just under a whole number
			// loses its last hundredth.
			return (long) (value / 0.514444f * 100f);
		case ChallengerBase.ChallengerType.LowFly:
		case ChallengerBase.ChallengerType.Planing:
			if (value == -1)
				return 0;
			// 18520, 12964 and 9260 meters are exactly 10, 7 and 5 nm, which score 1000, 700 and
			// 500.
			return (long) (value / 1852f * 100f);
		case ChallengerBase.ChallengerType.HitPoint:
		case ChallengerBase.ChallengerType.ShorterLand:
		case ChallengerBase.ChallengerType.SoftLand:
		case ChallengerBase.ChallengerType.FastTakeOff:
		case ChallengerBase.ChallengerType.HighPoint:
		case ChallengerBase.ChallengerType.LateTakeOff:
		case ChallengerBase.ChallengerType.HedgeHopping:
			if (value == -1)
				return 0;
			// SoftLand sits with the heights here although formatValue labels it ft/s. Both divide
			// by 0.3048, so 3.048 scores about 1000, truncated by the cast.
			return (long) (value / 0.3048f * 100f);
		case ChallengerBase.ChallengerType.FlyPath:
		case ChallengerBase.ChallengerType.LandingCompetition:
			if (value == -1)
				return 0;
			// Points are submitted as is, with any fraction dropped.
			return (long) (value);
		default:
			// The cast to long happens before the multiplication, so 12.7 scores 1200. Like
			// formatValue's default, this is reached only by values outside the declared members.
			return (long)value * 100;
		}
	}

	/// <summary>
	/// Returns 3, 2, 1 or 0 by testing gold, then silver, then bronze, so a record that clears
	/// several thresholds counts only its highest medal. An untried challenge scores 0 because
	/// compareValue returns -1 when userRecord is -1.
	/// </summary>
	public int starsAcquired {
		get {
			if (hasGold ())
				return 3;
			if (hasSilver ())
				return 2;
			if (hasBronze ())
				return 1;
			return 0; 
		}
	}

	/// <summary>
	/// Each medal test needs a strictly positive compareValue, so a record exactly equal to that
	/// medal's threshold compares to 0 and earns nothing.
	/// </summary>
	public bool hasBronze () { return this.compareValue (this.targets.userRecord, this.targets.bronze) > 0; }

	public bool hasSilver () { return this.compareValue (this.targets.userRecord, this.targets.silver) > 0; }

	public bool hasGold () { return this.compareValue (this.targets.userRecord, this.targets.gold) > 0;	}

	/// <summary>
	/// These overloads test any value, such as a result not yet saved, against the same thresholds
	/// without touching targets.userRecord.
	/// </summary>
	public bool hasBronze (float last) { return this.compareValue (last, this.targets.bronze) > 0; }

	public bool hasSilver (float last) { return this.compareValue (last, this.targets.silver) > 0; }

	public bool hasGold (float last) { return this.compareValue (last, this.targets.gold) > 0;	}

	/// <summary>
	/// Returns a positive number when a is better than b under this challenge's rule, negative when
	/// worse and zero when equal. Example with HitPoint: a = 20 and b = 24.384 give
	/// 24.384.CompareTo(20) = 1, so 20 beats that threshold.
	/// </summary>
	public int compareValue (float a, float b) {
		// Tested before b, so an unset a always loses, including -1 against -1, which returns -1.
		if (a == -1)
			return -1;
		// An unset b loses to any real a.
		if (b == -1)
			return 1;
		
		switch (challengerType) {
		case ChallengerBase.ChallengerType.HitPoint:
		case ChallengerBase.ChallengerType.ShorterLand:
		case ChallengerBase.ChallengerType.FastLand:
		case ChallengerBase.ChallengerType.SoftLand:
		case ChallengerBase.ChallengerType.FastTimeTakeOff:
		case ChallengerBase.ChallengerType.FastTakeOff:
		case ChallengerBase.ChallengerType.TakeOffAndLanding:
		case ChallengerBase.ChallengerType.HedgeHopping:
		case ChallengerBase.ChallengerType.Airport2Airport:
		case ChallengerBase.ChallengerType.StopHere:
			// b.CompareTo(a) is positive when a < b, so smaller values win for these ten types.
			return b.CompareTo (a);
		default:
			// The other seven types (HighPoint, FastSpeed, LateTakeOff, FlyPath, LowFly, Planing,
			// LandingCompetition) reward larger values.
			return a.CompareTo (b);
		}
	}

	/// <summary>
	/// Discards any in-memory userRecord and reloads the persisted value, or -1 if nothing was
	/// saved; lastRecord is left unchanged.
	/// </summary>
	public void InvalidLastPlay ()	{
		targets.userRecord = PlayerPrefs.GetFloat (challengerSign, -1);
	}

	/// <summary>
	/// Stores finalValue in PlayerPrefs and targets.userRecord without comparing it to the earlier
	/// record, so any better-than check must happen before the call. Online challenges then submit
	/// the scoredValue of the new record.
	/// </summary>
	public void SaveLastValue (float finalValue) {
		// Logs the key, the value and the device type on every save, online or not.
		Debug.Log ("Saving record for " + challengerSign + " -> " + finalValue + " device:" + SystemInfo.deviceType);

		PlayerPrefs.SetFloat (challengerSign, finalValue);
		// Flushes PlayerPrefs to storage right away instead of leaving the write pending.
		PlayerPrefs.Save ();
		// userRecord is updated only after the write, so the submission below and the stored value
		// use the same number.
		targets.userRecord = finalValue;

		// Submission comes after the local save, so a skipped or failed submission never loses the
		// local record.
		if (isOnline) {
			// ONLINE HANDLER
			if (Master.Market == eMarket.AMAZON) {
				if (Social.localUser.authenticated) {
					// Reports through Unity's Social API, using challengerSign as the leaderboard
					// ID. Nothing is sent unless the local user is authenticated, and the null
					// callback means the outcome is not observed.
					Social.ReportScore (ChallengerBase.scoredValue (targets.userRecord, challengerType), challengerSign, null);
				}
			} else if (Master.Market == eMarket.GOOGLE && !String.IsNullOrEmpty (googleLeaderboardId) && PlayGameServices.isSignedIn ()) {
				// Needs a resolved leaderboard ID and a signed-in player; otherwise the record
				// stays local only.
				PlayGameServices.submitScore (googleLeaderboardId, ChallengerBase.scoredValue (targets.userRecord, challengerType));
			}
		}
	}

	public bool triedAlmostOne {
		// True for any userRecord other than the -1 sentinel, whether loaded from PlayerPrefs or
		// just saved.
		get { return targets.userRecord != -1; }
	}

	/// <summary>
	/// Only clears the reference. The next getAllChallengers call rebuilds every entry and re-reads
	/// each stored record, while references held to old instances keep their old state.
	/// </summary>
	public static void ResetAll() {
		ChallengerBase.challengerCache = null;
	}

	/// <summary>
	/// Null means not built yet; once filled, every caller gets the same list and the same
	/// instances.
	/// </summary>
	private static List <ChallengerBase> challengerCache = null;
	/// <summary>
	/// Builds the catalog once. Aircraft states and start positions are created first, then each
	/// challenge is constructed from them and appended in source order, grouped by type rather than
	/// by ID. Every constructor reads PlayerPrefs and looks up its airport, so all that work
	/// happens on the first call. The list returned is the cache itself, so changing it changes
	/// what later calls see.
	/// </summary>
	public static List <ChallengerBase> getAllChallengers () {
		if (challengerCache != null)
			return challengerCache;

		challengerCache = new List <ChallengerBase>();
		// Each named state starts from a new ChallengerAircraftState and sets only the fields
		// assigned right after it.
		ChallengerAircraftState all_tanks_inject = new ChallengerAircraftState (true, true);
		ChallengerAircraftState all_tanks_inject__rudder_not_working = new ChallengerAircraftState (true, true);
		all_tanks_inject__rudder_not_working.damageStatus.rudder.isCurrentyDamaged = true;
		// The rudder state is the only one here that also sets damageAmount, to -1.
		all_tanks_inject__rudder_not_working.damageStatus.rudder.damageAmount = -1;
		ChallengerAircraftState all_tanks_inject__deflated_tire = new ChallengerAircraftState (true, true);
		// Marks only the deflated-wheel damage; the state is used by one ShorterLand entry.
		all_tanks_inject__deflated_tire.damageStatus.wheelDeflated.isCurrentyDamaged = true;
		ChallengerAircraftState all_tanks_inject__airbrake_not_working = new ChallengerAircraftState (true, true);
		all_tanks_inject__airbrake_not_working.damageStatus.airBrake.isCurrentyDamaged = true;
		ChallengerAircraftState all_tanks_noSpeedSensor_inject = new ChallengerAircraftState (true, true);
		all_tanks_noSpeedSensor_inject.damageStatus.speedSensor.isCurrentyDamaged = true;
		ChallengerAircraftState all_tanks_inject__right_gear_not_working = new ChallengerAircraftState (true, true);
		all_tanks_inject__right_gear_not_working.damageStatus.gear.isCurrentyDamaged = true;
		// Gear damage is paired with gearInvolved to choose a side: Right here, and Left in
		// half_fuel_left_inject and left_gear_not_working_left_asm__not_working_fuel_75.
		all_tanks_inject__right_gear_not_working.damageStatus.gearInvolved = DamagesManager.GearInvolved.Right;
		ChallengerAircraftState _2_engines_flamedout = new ChallengerAircraftState (true, true);
		// Zeroes engines 3 and 4; _2_engines_flamedout_left below zeroes engines 1 and 2 instead.
		_2_engines_flamedout.engine3Efficency = 0;
		_2_engines_flamedout.engine4Efficency = 0;
		ChallengerAircraftState _2_engines_flamedout_left = new ChallengerAircraftState (true, true);
		_2_engines_flamedout_left.engine1Efficency = 0;
		_2_engines_flamedout_left.engine2Efficency = 0;
		ChallengerAircraftState half_fuel_left_inject = new ChallengerAircraftState (true, true);
		// Besides setting both tanks to 1.0, this state also marks the left gear as damaged.
		half_fuel_left_inject.startTankLeft = 1.0f;
		half_fuel_left_inject.startTankRight = 1.0f;
		half_fuel_left_inject.damageStatus.gear.isCurrentyDamaged = true;
		half_fuel_left_inject.damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;
		ChallengerAircraftState left_gear_not_working_left_asm__not_working_fuel_75 = new ChallengerAircraftState (true, true);
		// Sets left gear damage and asm damage only; the tank fields keep their defaults.
		left_gear_not_working_left_asm__not_working_fuel_75.damageStatus.gear.isCurrentyDamaged = true;
		left_gear_not_working_left_asm__not_working_fuel_75.damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;
		left_gear_not_working_left_asm__not_working_fuel_75.damageStatus.asm.isCurrentyDamaged = true;
		ChallengerAircraftState all_tanks_inject__no_weather = new ChallengerAircraftState (false, true);
		// Both flags are false and no damage field is set; speed-sensor damage is set only on
		// all_tanks_noSpeedSensor_inject and all_tanks_noSpeedSensor.
		ChallengerAircraftState all_tanks_noSpeedSensor_inject__no_weather = new ChallengerAircraftState (false, false);
		ChallengerAircraftState all_tanks_noSpeedSensor = new ChallengerAircraftState (false, false);
		all_tanks_noSpeedSensor.damageStatus.speedSensor.isCurrentyDamaged = true;
		ChallengerAircraftState all_engine_0_7_power = new ChallengerAircraftState (true, true);
		// Applies 0.7 to every engine, then also lowers startPotenza to 0.2.
		all_engine_0_7_power.setEfficencyForAllEngines (0.7f);
		all_engine_0_7_power.startPotenza = 0.2f;
		ChallengerAircraftState _2_engines_flamedout_right__not_ignited =  new ChallengerAircraftState (true, false);
		// Zeroes every engine; the left variant below does the same and also sets startSpeed to
		// 180.
		_2_engines_flamedout_right__not_ignited.setEfficencyForAllEngines (0);
		ChallengerAircraftState _2_engines_flamedout_left__not_ignited = new ChallengerAircraftState (true, false);
		_2_engines_flamedout_left__not_ignited.setEfficencyForAllEngines (0);
		_2_engines_flamedout_left__not_ignited.startSpeed = 180;
		ChallengerAircraftState _2_engines_flamedout_left__180_mps = new ChallengerAircraftState (true, false);
		// Zeroes engines 1, 3 and 4 and leaves startSpeed at its default. The _170_mps state below
		// is identical except that startSpeed is 170.
		_2_engines_flamedout_left__180_mps.engine1Efficency = 0;
		_2_engines_flamedout_left__180_mps.engine3Efficency = 0;
		_2_engines_flamedout_left__180_mps.engine4Efficency = 0;
		ChallengerAircraftState _2_engines_flamedout_left__170_mps = new ChallengerAircraftState (true, false);
		_2_engines_flamedout_left__170_mps.engine1Efficency = 0;
		_2_engines_flamedout_left__170_mps.engine3Efficency = 0;
		_2_engines_flamedout_left__170_mps.engine4Efficency = 0;
		_2_engines_flamedout_left__170_mps.startSpeed = 170;
		ChallengerAircraftState _2_flamedout_180_mps_airbreak_and_asm_not_working = new ChallengerAircraftState (true, false);
		// All four engines at zero plus asm and airbrake damage. The next state repeats this and
		// adds startSpeed 180, and neither one touches a speed-sensor field.
		_2_flamedout_180_mps_airbreak_and_asm_not_working.engine1Efficency = 0;
		_2_flamedout_180_mps_airbreak_and_asm_not_working.engine2Efficency = 0;
		_2_flamedout_180_mps_airbreak_and_asm_not_working.engine3Efficency = 0;
		_2_flamedout_180_mps_airbreak_and_asm_not_working.engine4Efficency = 0;
		_2_flamedout_180_mps_airbreak_and_asm_not_working.damageStatus.asm.isCurrentyDamaged = true;
		_2_flamedout_180_mps_airbreak_and_asm_not_working.damageStatus.airBrake.isCurrentyDamaged = true;
		ChallengerAircraftState _2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working = new ChallengerAircraftState (true, false);
		_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working.engine1Efficency = 0;
		_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working.engine2Efficency = 0;
		_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working.engine3Efficency = 0;
		_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working.engine4Efficency = 0;
		_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working.damageStatus.asm.isCurrentyDamaged = true;
		_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working.damageStatus.airBrake.isCurrentyDamaged = true;
		_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working.startSpeed = 180;
		ChallengerAircraftState _1_engine_flamedout = new ChallengerAircraftState (true, false);
		// Only engine 3 is zeroed; the no_weather twin further down does the same with the first
		// flag false.
		_1_engine_flamedout.engine3Efficency = 0;
		ChallengerAircraftState left_asm__not_working_fuel_50 = new ChallengerAircraftState (true, true);
		// Only asm damage is set; the fuel fields keep their defaults.
		left_asm__not_working_fuel_50.damageStatus.asm.isCurrentyDamaged = true;
		ChallengerAircraftState left_50 = new ChallengerAircraftState (true, true);
		left_50.startTankLeft = 1.0f;
		left_50.startTankRight = 1.0f;
		ChallengerAircraftState left_asm__not_working_fuel_50_altimeter = new ChallengerAircraftState (true, true);
		// Only the altitude sensor is marked damaged.
		left_asm__not_working_fuel_50_altimeter.damageStatus.altitudeSensor.isCurrentyDamaged = true;
		ChallengerAircraftState altimeter_nosensor_left_asm_no_working_and_no_speed_sensor_and_fuel_100 = new ChallengerAircraftState (true, true);
		// Marks both the altitude and speed sensors damaged and nothing else.
		altimeter_nosensor_left_asm_no_working_and_no_speed_sensor_and_fuel_100.damageStatus.altitudeSensor.isCurrentyDamaged = true;
		altimeter_nosensor_left_asm_no_working_and_no_speed_sensor_and_fuel_100.damageStatus.speedSensor.isCurrentyDamaged = true;
		ChallengerAircraftState fuel_1_and_a_half_and_no_weather = new ChallengerAircraftState (false, true);
		fuel_1_and_a_half_and_no_weather.startTankLeft = 1.0f;
		fuel_1_and_a_half_and_no_weather.startTankRight = 1.0f;
		ChallengerAircraftState fuel_0_8_and_no_weather_and_no_speed_and_altimeter = new ChallengerAircraftState (false, false);
		// Left tank 0.8 and right tank 0, with both flags false.
		fuel_0_8_and_no_weather_and_no_speed_and_altimeter.startTankLeft = 0.8f;
		fuel_0_8_and_no_weather_and_no_speed_and_altimeter.startTankRight = 0;
		ChallengerAircraftState inject_airbrake_notWorking_no_weather = new ChallengerAircraftState (false, true);
		inject_airbrake_notWorking_no_weather.damageStatus.airBrake.isCurrentyDamaged = true;
		ChallengerAircraftState inject_left_flaps_notWorking_no_weather = new ChallengerAircraftState (false, true);
		inject_left_flaps_notWorking_no_weather.damageStatus.flaps.isCurrentyDamaged = true;
		ChallengerAircraftState _1_engine_flamedout_no_weather =  new ChallengerAircraftState (false, true);
		_1_engine_flamedout_no_weather.engine3Efficency = 0;
		ChallengerAircraftState all_engines_0_998_no_weather = new ChallengerAircraftState (false, true);
		// 0.998 on every engine and startPotenza 0.
		all_engines_0_998_no_weather.setEfficencyForAllEngines (0.998f);
		all_engines_0_998_no_weather.startPotenza = 0;
		ChallengerAircraftState right_45_engineAcceleration = new ChallengerAircraftState (false, false);
		// The reverse of the previous fuel split: left 0, right 0.8.
		right_45_engineAcceleration.startTankLeft = 0;
		right_45_engineAcceleration.startTankRight = 0.8f;
		ChallengerRelativePosition nose_ledderUnder             = new ChallengerRelativePosition (true, 0, 8000, 0, 0);
		ChallengerRelativePosition nose_ledderUnderInvert       = new ChallengerRelativePosition (true, 0, 8000, 180, 0);
		ChallengerRelativePosition onLedder                     = new ChallengerRelativePosition (true, 0, 0, 0, 9000);
		ChallengerRelativePosition sideLedderunder              = new ChallengerRelativePosition (true, -90, 8000, 90, 9000);
		ChallengerRelativePosition _15_nose_ledderUnder         = new ChallengerRelativePosition (true, 15, 8000, 45, 0);
		ChallengerRelativePosition _15_nose_ledderUnder_invert  = new ChallengerRelativePosition (true, 15, 8000, 130, 0);
		ChallengerRelativePosition _38_ledderUnder              = new ChallengerRelativePosition (true, 38, 8000, 200, 5000);
		ChallengerRelativePosition on_base_leg_lowFlyChallenger = new ChallengerRelativePosition (true, 0, 0, 180, 100);
		ChallengerRelativePosition on_down_wind_planingChallenger = new ChallengerRelativePosition (true, 0, 0, 0, 70);
		ChallengerRelativePosition on_onLedder_level_140 = new ChallengerRelativePosition (true, 180, 12500, 0, -1050);
		ChallengerRelativePosition on_onRightLedder_level_140 = new ChallengerRelativePosition (true, 90, 12000, 0, -500);
		ChallengerRelativePosition _15_nose_ledderUnder_noWeather   = new ChallengerRelativePosition (false, 0, 0, 0, 0);
		ChallengerRelativePosition leveledder_1_more_W = new ChallengerRelativePosition (false, 115, 200, 80, 0);
		ChallengerRelativePosition RW34_background = new ChallengerRelativePosition (false, -90, 25, 290, 0);
		
		// FAST LAND
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LICJ", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0000")
		);
		
		// FastLand is a lower-is-better time. The 90, 100 and 120 thresholds show as 01:30.000,
		// 01:40.000 and 02:00.000 and score 9000, 10000 and 12000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LICJ", false, onLedder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0004")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LXGB", false, nose_ledderUnderInvert),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0006")
		);
		
		// ID 0104 sits among the group 00 entries in the list, but getChallengers(1) still finds
		// it by its "01" prefix.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				_2_engines_flamedout,
				new ChallengerScenario ("VTBD", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0104")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_engine_0_7_power,
				new ChallengerScenario ("EGBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0011")
		);
		// Uses 95, 110 and 140 (01:35.000, 01:50.000, 02:20.000) instead of the 90/100/120 used by
		// most FastLand entries.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				_2_engines_flamedout_right__not_ignited,
				new ChallengerScenario ("LEPA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (95, 110, 140),
				"0412")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("ENBO", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 25, 45, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (90, 100, 120),
				"0404")
		);
		
		// Weather built from the hour alone; the remaining arguments take
		// ChallengerWeatherCondition's defaults.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				half_fuel_left_inject,
				new ChallengerScenario ("VRMM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (90, 100, 120),
				"0108")
		);
		
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				left_50,
				new ChallengerScenario ("VHHH", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (90, 100, 120),
				"0320")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("HKJK", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 2),
				new ChallengerTargets (90, 100, 120),
				"0307")
		);
		
		// Shares the 95, 110, 140 thresholds with entry 0412; the parsed index here is 3.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("HKJK", true, sideLedderunder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.SNOW, 0),
				new ChallengerTargets (95, 110, 140),
				"0303")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("EGBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (90, 100, 120),
				"0015")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("LEPA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (90, 100, 120),
				"0314")
		);
		
		// FAST SPEED
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastSpeed,
				120,
				all_engine_0_7_power,
				new ChallengerScenario ("SPIM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (180.055f, 154.333f, 128.61f),
				"0222")
		);
		
		// FastSpeed is higher-is-better. The 180.055, 154.333 and 128.61 m/s thresholds show as
		// 350.00, 300.00 and 250.00 kn.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastSpeed,
				120,
				_2_engines_flamedout_left__170_mps,
				new ChallengerScenario ("RJBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 6, -90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (180.055f, 154.333f, 128.61f),
				"0221")
		);
		
		// 282.944, 205.78 and 180.055 m/s show as 550.00, 400.00 and 350.00 kn.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastSpeed,
				120,
				_2_engines_flamedout_right__not_ignited,
				new ChallengerScenario ("OEJN", true, onLedder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 19, 180, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (282.944f, 205.78f, 180.055f),
				"0220")
		);
		
		// One of the six online challenges: the trailing 0, true sets subType 0 and isOnline true,
		// so ID 0200 maps to a Google leaderboard and SaveLastValue submits scores. 308.666,
		// 257.22 and 205.78 m/s are 600, 500 and 400 kn.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastSpeed,
				120,
				all_tanks_inject,
				new ChallengerScenario ("RJBB", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (308.666f, 257.22f, 205.78f),
				"0200",
				0, true)
		);
		
		// 295.805 m/s is 575.00 kn; the lower two thresholds match entry 0200.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastSpeed,
				120,
				_1_engine_flamedout,
				new ChallengerScenario ("SPIM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (295.805f, 257.22f, 205.78f),
				"0207")
		);
		
		// 231.5 and 195.49 m/s show as 450.00 and 380.00 kn.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastSpeed,
				120,
				_2_engines_flamedout_left,
				new ChallengerScenario ("OEJN", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (231.5f, 195.49f, 180.055f),
				"0214")
		);
		
		// FAST TAKE OFF
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("SPIM", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 17, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (3657.6f, 4267.2f, 4876.8f),
				"0201")
		);
		
		// FastTakeOff is a lower-is-better distance in meters: 4267.2, 4572 and 5181.6 show as
		// 14000, 15000 and 17000 ft, with culture separators.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("VTBD", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (4267.2f, 4572f, 5181.6f),
				"0101")
		);
		
		// 4724.4, 5029.2 and 5334 m are 15500, 16500 and 17500 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240, 
				all_engines_0_998_no_weather,
				new ChallengerScenario ("RJBB", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (4724.4f, 5029.2f, 5334f),
				"0215")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("ENBO", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 6, 180, ChallengerWeatherCondition.WeatherState.RAIN, 0),
				new ChallengerTargets (3657.6f, 4267.2f, 4876.8f),
				"0109")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240, 
				_1_engine_flamedout_no_weather,
				new ChallengerScenario ("OEJN", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (4724.4f, 5029.2f, 5334f),
				"0208")
		);
		
		// FAST TIME TAKE OFF
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("VRMM", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0102")
		);
		
		// FastTimeTakeOff is a time type, so these 90/100/120 thresholds show as minutes and
		// seconds and score value times 100.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_tanks_noSpeedSensor_inject__no_weather,
				new ChallengerScenario ("SPIM", true, leveledder_1_more_W),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0216")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				fuel_0_8_and_no_weather_and_no_speed_and_altimeter,
				new ChallengerScenario ("RJBB", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (90, 100, 120),
				"0209")
		);
		
		// A group 04 entry inside the FastTimeTakeOff block. Because the list is ordered by type,
		// getChallengers(4) returns group 04 in this mixed order.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_engines_0_998_no_weather,
				new ChallengerScenario ("VTBD", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (90, 100, 120),
				"0405")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				right_45_engineAcceleration,
				new ChallengerScenario ("RJBB", true, RW34_background),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (90, 100, 120),
				"0421")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_tanks_noSpeedSensor,
				new ChallengerScenario ("OEJN", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (90, 100, 120),
				"0202")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("HKJK", true, RW34_background),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 11, 180, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (90, 100, 120),
				"0413")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_tanks_noSpeedSensor_inject__no_weather,
				new ChallengerScenario ("VTBD", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (90, 100, 120),
				"0110")
		);
		
		// FLY PATH
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("ENBO", false, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (12000, 10000, 7000),
				"0103")
		);
		
		// FlyPath counts points, and higher wins: 25000, 18000 and 14000 print with N0 and are
		// submitted unscaled. The trailing 2 is the subType.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("HKJK", true, _38_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (25000, 18000, 14000),
				"0427",
				2)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				_2_engines_flamedout,
				new ChallengerScenario ("LICJ", true, _38_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (25000, 18000, 14000),
				"0414",
				2)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				_2_engines_flamedout,
				new ChallengerScenario ("VRMM", false, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (12000, 10000, 7000),
				"0111")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("VHHH", false, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (12000, 10000, 7000),
				"0308")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("VRMM", true, _38_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (26000, 18000, 14000),
				"0420",
				2)
		);
		
		// subType 1 with isOnline left at its false default.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				_2_engines_flamedout_left__not_ignited,
				new ChallengerScenario ("KLAS", false, _15_nose_ledderUnder_invert),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (12000, 10000, 7000),
				"0321",
				1)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				_2_engines_flamedout_left__not_ignited,
				new ChallengerScenario ("SPIM", true, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (12000, 10000, 7000),
				"0210")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("HKJK", false, _15_nose_ledderUnder_invert),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 8, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (22000, 16000, 12000),
				"0315",
				1)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LXGB", false, _15_nose_ledderUnder_invert),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (20000, 15000, 10000),
				"0010",
				1)
		);
		
		// subType 3 appears here and on entries 0007 and 0622.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				_2_flamedout_180_mps_airSpeedAndAirbreak_and_asm_not_working,
				new ChallengerScenario ("VHHH", true, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (16000, 14000, 8000),
				"0425",
				3)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("LXGB", true, _15_nose_ledderUnder_invert),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (23000, 18000, 14000),
				"0014",
				1)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("OEJN", false, _15_nose_ledderUnder_invert),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (20000, 15000, 10000),
				"0223",
				1)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("KLAS", true, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 8, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (12000, 10000, 7000),
				"0301")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("RJBB", false, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.RAIN, 0),
				new ChallengerTargets (12000, 10000, 7000),
				"0203")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				_2_engines_flamedout_left__not_ignited,
				new ChallengerScenario ("VTBD", true, _38_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.SNOW, 0),
				new ChallengerTargets (25000, 18000, 14000),
				"0419",
				2)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				_2_engines_flamedout_left,
				new ChallengerScenario ("OEJN", true, _15_nose_ledderUnder_invert),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (20000, 15000, 10000),
				"0217",
				1)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("TNCM", true, _38_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (25000, 18000, 14000),
				"0429",
				2)
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("VRMM", true, _38_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 7, 90, ChallengerWeatherCondition.WeatherState.CLOUDSANDFOG, 0),
				new ChallengerTargets (25000, 18000, 14000),
				"0406",
				2)
		);
		
		// HEDGE HOPPING
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("SPIM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0204")
		);
		
		// HedgeHopping is a lower-is-better height: 3.6576, 5.4864 and 7.62 m are 12, 18 and 25
		// ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("OEJN", true, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0211")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				left_50,
				new ChallengerScenario ("LEPA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0426")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("SPIM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 18, 180, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0422")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("TNCM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 22, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0415")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("KLAS", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0309")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("RJBB", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 11, -90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0218")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("RJBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 23, -90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0407")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LEPA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 12, 180, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0302")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("VHHH", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 13, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0316")
		);
		
		// HIGH POINT
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HighPoint,
				120,
				all_tanks_inject,
				new ChallengerScenario ("ENBO", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (9144f, 8534.4f, 7620f),
				"0100",
				0 , true)
		);
		
		// HighPoint is higher-is-better; the 0100 entry above is online. 7315.2, 7010.4 and 6400.8
		// m are 24000, 23000 and 21000 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HighPoint,
				120,
				_1_engine_flamedout,
				new ChallengerScenario ("ENBO", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (7315.2f, 7010.4f, 6400.8f),
				"0112")
		);
		
		// 1828.8, 1676.4 and 1524 m are 6000, 5500 and 5000 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HighPoint,
				120,
				_2_engines_flamedout_left__180_mps,
				new ChallengerScenario ("VRMM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 15, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (1828.8f, 1676.4f, 1524f),
				"0120")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HighPoint,
				120,
				_2_engines_flamedout,
				new ChallengerScenario ("VTBD", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (4572f, 4267.2f, 3657.6f),
				"0116")
		);
		
		// 3352.8, 3048 and 2438.4 m are 11000, 10000 and 8000 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HighPoint,
				120,
				all_engine_0_7_power,
				new ChallengerScenario ("VRMM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (3352.8f, 3048f, 2438.4f),
				"0123")
		);
		
		// The smallest limit in the catalog, 40. Its heights of 9448.8, 9296.4 and 9174.48 m are
		// 31000, 30500 and 30100 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HighPoint,
				40,
				_2_engines_flamedout_right__not_ignited,
				new ChallengerScenario ("VTBD", true, onLedder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 30, 180, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (9448.8f, 9296.4f, 9174.48f),
				"0122")
		);

		// HIT POINT
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("SPIM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 24, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0408")
		);

		// HitPoint is lower-is-better: 18.288, 24.384 and 30.48 m are 60, 80 and 100 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LICJ", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0016",
				1)
		);

		// 30.48, 60.96 and 91.44 m are 100, 200 and 300 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("TNCM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (30.48f, 60.96f, 91.44f),
				"0001")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("EGBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (30.48f, 60.96f, 91.44f),
				"0007",
				3)
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("VRMM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0105")
		);

		// subType 2 on a HitPoint entry that uses the left_50 fuel state.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				left_50,
				new ChallengerScenario ("VTBD", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0113",
				2)
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("TNCM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 9, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (30.48f, 60.96f, 91.44f),
				"0005")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("OEJN", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0205")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("VRMM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 12, 0, ChallengerWeatherCondition.WeatherState.RAIN, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0117",
				1)
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("OEJN", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 23, 180, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0423")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LICJ", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 10, 180, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0012")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("RJBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 10, 180, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0212")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LXGB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 23, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0416")
		);

		// LANDING COMPETITION
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LandingCompetition,
				240, 
				left_50,
				new ChallengerScenario ("LICJ", true, _38_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 10, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (18000, 12000, 10000),
				"0400",
				0, true)
		);

		// LATE TAKE OFF
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LateTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("VHHH", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (3657.6f, 3505.2f, 3352.8f),
				"0300",
				0, true)
		);

		// LateTakeOff is higher-is-better; the 0300 entry above is online. 3810, 3657.6 and 3505.2
		// m are 12500, 12000 and 11500 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LateTakeOff,
				240, 
				all_engines_0_998_no_weather,
				new ChallengerScenario ("KLAS", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (3810f, 3657.6f, 3505.2f),
				"0317")
		);

		// Weather given three arguments (DAWN, 12, 0), with the rest defaulted. 2895.6, 2743.2 and
		// 2590.8 m are 9500, 9000 and 8500 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LateTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("LEPA", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 12, 0),
				new ChallengerTargets (2895.6f, 2743.2f, 2590.8f),
				"0310")
		);

		// LOW FLY
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LowFly,
				120,
				left_asm__not_working_fuel_50_altimeter,
				new ChallengerScenario ("EGBB", true, on_onLedder_level_140),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (18520, 12964, 9260),
				"0417")
		);

		// LowFly is a higher-is-better distance: 18520, 12964 and 9260 m are exactly 10.00, 7.00
		// and 5.00 nm.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LowFly,
				120,
				altimeter_nosensor_left_asm_no_working_and_no_speed_sensor_and_fuel_100,
				new ChallengerScenario ("RJBB", true, on_onRightLedder_level_140),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (18520, 12964, 9260),
				"0424")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LowFly,
				120,
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("VHHH", true, on_down_wind_planingChallenger),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (18520, 12964, 9260),
				"0409")
		);

		// Online LowFly challenge 0401, whose ID the constructor maps to a leaderboard.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.LowFly,
				120,
				all_tanks_inject,
				new ChallengerScenario ("ENBO", true, on_base_leg_lowFlyChallenger),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (18520, 12964, 9260),
				"0401",
				0, true)
		);

		// PLANING
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.Planing,
				115,
				_2_engines_flamedout_right__not_ignited,
				new ChallengerScenario ("LXGB", true, onLedder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (18520, 12964, 9260),
				"0402",
				0, true)
		);

		// Planing uses LowFly's nm format and higher-is-better rule; the 0402 entry above is
		// online, and all three Planing entries use the limit 115.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.Planing,
				115,
				_2_engines_flamedout_right__not_ignited,
				new ChallengerScenario ("OEJN", true, onLedder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 22, 180, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (18520, 12964, 9260),
				"0410")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.Planing,
				115,
				_2_engines_flamedout_right__not_ignited,
				new ChallengerScenario ("ENBO", true, onLedder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.RAIN, 5),
				new ChallengerTargets (18520, 12964, 9260),
				"0418")
		);

		// SHORTER LAND
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				left_gear_not_working_left_asm__not_working_fuel_75,
				new ChallengerScenario ("LICJ", true, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0428")
		);

		// ShorterLand is lower-is-better: 609.6, 762 and 1066.8 m are 2000, 2500 and 3500 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				altimeter_nosensor_left_asm_no_working_and_no_speed_sensor_and_fuel_100,
				new ChallengerScenario ("KLAS", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0411")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject__right_gear_not_working,
				new ChallengerScenario ("HKJK", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0311")
		);

		// Weather given the hour and one number (7), with the rest defaulted.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("VHHH", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 7),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0304")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("EGBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 23),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0403")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LXGB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0002")
				);

		// 701.04 and 838.2 m are 2300 and 2750 ft; the bronze-side 1066.8 matches the other
		// ShorterLand entries.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("LICJ", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (701.04f, 838.2f, 1066.8f),
				"0008")
		);
		// SOFT LAND
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("EGBB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (3.048f, 4.572f, 6.858f),
				"0003")
		);

		// SoftLand is a lower-is-better rate: 0.914, 1.524 and 2.743 m/s show as 3.00, 5.00 and
		// 9.00 ft/s after N2 rounding.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("ENBO", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0118")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("VRMM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0114")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_noSpeedSensor_inject,
				new ChallengerScenario ("TNCM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (3.048f, 4.572f, 6.858f),
				"0009")
		);

		// 1.8288 m/s is 6.00 ft/s.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("TNCM", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 9, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (1.8288f, 3.048f, 4.572f),
				"0017")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("VHHH", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 9, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0312")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("TNCM", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 18, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (3.048f, 4.572f, 6.858f),
				"0013")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LEPA", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 3),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0318")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				left_asm__not_working_fuel_50_altimeter,
				new ChallengerScenario ("ENBO", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0106")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				altimeter_nosensor_left_asm_no_working_and_no_speed_sensor_and_fuel_100,
				new ChallengerScenario ("KLAS", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0305")
		);

		// TAKE OFF AND LANDING
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_engines_0_998_no_weather,
				new ChallengerScenario ("SPIM", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (180, 240, 360),
				"0213")
		);

		// A time type with limit 480: 180, 240 and 360 show as 03:00.000, 04:00.000 and 06:00.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_tanks_noSpeedSensor_inject__no_weather,
				new ChallengerScenario ("RJBB", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (180, 240, 360),
				"0206")
		);

		// 160, 220 and 280 show as 02:40.000, 03:40.000 and 04:40.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				fuel_0_8_and_no_weather_and_no_speed_and_altimeter,
				new ChallengerScenario ("ENBO", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (160, 220, 280),
				"0121")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				right_45_engineAcceleration,
				new ChallengerScenario ("SPIM", false, RW34_background),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (180, 240, 360),
				"0219")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				fuel_1_and_a_half_and_no_weather,
				new ChallengerScenario ("HKJK", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (180, 240, 360),
				"0323")
				);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("VTBD", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (180, 240, 360),
				"0107")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				inject_airbrake_notWorking_no_weather,
				new ChallengerScenario ("VTBD", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (180, 240, 360),
				"0119")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_tanks_noSpeedSensor_inject__no_weather,
				new ChallengerScenario ("KLAS", false, leveledder_1_more_W),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (180, 240, 360),
				"0313")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("LEPA", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 4),
				new ChallengerTargets (180, 240, 360),
				"0322")
				);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("HKJK", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 11, 180, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (180, 240, 360),
				"0319")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				inject_left_flaps_notWorking_no_weather,
				new ChallengerScenario ("LEPA", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (180, 240, 360),
				"0306")
		);

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_tanks_noSpeedSensor,
				new ChallengerScenario ("ENBO", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (180, 240, 360),
				"0115")
		);

		// RU145 SCENARIOS

		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.Airport2Airport,
				240*4, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("EPWA", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (540, 560, 700),
				"0500",
				0, false, "RU145")
		);
		
		// From here on, entries pass an aircraft code as the last argument: group 05 uses RU145
		// and group 06 uses RN123, while earlier entries keep the R340 default. The 0500
		// Airport2Airport entry above shows 540, 560 and 700 as 09:00.000, 09:20.000 and
		// 11:40.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("KSEA", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (30.48f, 60.96f, 91.44f),
				"0501", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LFMN", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0502", 0, false, "RU145")
		);
		
		// 70, 80 and 100 show as 01:10.000, 01:20.000 and 01:40.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LXGB", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (70, 80, 100),
				"0503", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("EPWA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (3.048f, 4.572f, 6.858f),
				"0504", 0, false, "RU145")
		);
		
		// 30, 35 and 40 show as 00:30.000, 00:35.000 and 00:40.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("KSEA", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (30, 35, 40),
				"0505", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("LFMN", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (2438.4f, 2743.2f, 3352.8f),
				"0506", 0, false, "RU145")
		);
		
		// Airport2Airport is a lower-is-better time with limit 240*4 = 960: 300, 330 and 500 show
		// as 05:00.000, 05:30.000 and 08:20.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.Airport2Airport,
				240*4, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("LXGB", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (300, 330, 500),
				"0507", 0, false, "RU145")
		);
		
		// FlyPath points of 15000, 12000 and 9000, compared higher-is-better.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("EPWA", false, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (15000, 12000, 9000),
				"0508", 0, false, "RU145")
		);
		
		// 110, 140 and 180 show as 01:50.000, 02:20.000 and 03:00.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				fuel_0_8_and_no_weather_and_no_speed_and_altimeter,
				new ChallengerScenario ("KSEA", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (110, 140, 180),
				"0509", 0, false, "RU145")
		);
		
		// 12.192 m is 40 ft, above the 25 ft used by the other HedgeHopping entries.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LFMN", false, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (5.4864f, 7.62f, 12.192f),
				"0510", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LXGB", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0511", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("EPWA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (701.04f, 838.2f, 1066.8f),
				"0512", 0, false, "RU145")
		);
		
		// Uses the rudder state, the only one that sets damageAmount.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240, 
				all_tanks_inject__rudder_not_working,
				new ChallengerScenario ("KSEA", false, nose_ledderUnderInvert),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (80, 100, 120),
				"0513", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.Airport2Airport,
				240*4, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("LFMN", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 7, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (300, 330, 500),
				"0514", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("LXGB", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0515", 0, false, "RU145")
		);
		
		// 35, 40 and 45 show as 00:35.000, 00:40.000 and 00:45.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240, 
				all_tanks_noSpeedSensor_inject__no_weather,
				new ChallengerScenario ("EPWA", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (35, 40, 45),
				"0516", 0, false, "RU145")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("KSEA", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 6, 180, ChallengerWeatherCondition.WeatherState.RAIN, 0),
				new ChallengerTargets (2438.4f, 2743.2f, 3352.8f),
				"0517", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240, 
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("LFMN", false, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (16000, 14000, 10000),
				"0518", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480, 
				all_tanks_noSpeedSensor_inject__no_weather,
				new ChallengerScenario ("LXGB", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (110, 140, 180),
				"0519", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("EPWA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0520", 0, false, "RU145")
		);
		
		// 100, 110 and 150 show as 01:40.000, 01:50.000 and 02:30.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.Airport2Airport,
				240*4, 
				all_tanks_inject__no_weather,
				new ChallengerScenario ("KSEA", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 10, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (100, 110, 150),
				"0521", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("LFMN", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0522", 0, false, "RU145")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240, 
				all_tanks_inject__rudder_not_working,
				new ChallengerScenario ("LXGB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (701.04f, 838.2f, 1066.8f),
				"0523", 0, false, "RU145")
		);
		
		// RN123 SCENARIOS
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.StopHere,
				240,
				all_tanks_inject,
				new ChallengerScenario ("LXGB", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (70, 80, 110),
				"0600",
				0, false, "RN123")
		);
		
		// The StopHere entry above (0600) is a lower-is-better time like FastLand: 70, 80 and 110
		// show as 01:10.000, 01:20.000 and 01:50.000. The airport ident here goes to
		// MngMain.getAirport as written.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240,
				all_tanks_inject,
				new ChallengerScenario ("OM-0004", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 7),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0601", 0, false, "RN123")
		);
		
		// subType 2 on this HitPoint entry.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240,
				left_50,
				new ChallengerScenario ("KSMF", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0602", 2, false, "RN123")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240,
				all_tanks_inject__rudder_not_working,
				new ChallengerScenario ("MIZONE4", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY),
				new ChallengerTargets (609.6f, 762f, 1066.8f),
				"0603", 0, false, "RN123")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240,
				all_tanks_inject,
				new ChallengerScenario ("NCRG", false, onLedder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (90, 100, 120),
				"0604", 0, false, "RN123")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240,
				left_asm__not_working_fuel_50_altimeter,
				new ChallengerScenario ("ENBO", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0605", 0, false, "RN123")
				);
		
		// 60, 70 and 110 show as 01:00.000, 01:10.000 and 01:50.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240,
				all_tanks_noSpeedSensor_inject__no_weather,
				new ChallengerScenario ("LEPA", true, leveledder_1_more_W),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 0, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (60, 70, 110),
				"0606", 0, false, "RN123")
				);
		
		// 4572, 4876.8 and 5486.4 m are 15000, 16000 and 18000 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240,
				all_tanks_inject__no_weather,
				new ChallengerScenario ("OM-0004", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 17, 0, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (4572f, 4876.8f, 5486.4f),
				"0607", 0, false, "RN123")
				);
		
		// StopHere with subType 1: 90, 100 and 120 show as 01:30.000, 01:40.000 and 02:00.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.StopHere,
				240,
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("NCRG", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (90, 100, 120),
				"0608", 1, false, "RN123")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240,
				left_asm__not_working_fuel_50,
				new ChallengerScenario ("KSMF", false, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT, 0, 0, ChallengerWeatherCondition.WeatherState.RAIN, 0),
				new ChallengerTargets (16000, 14000, 12000),
				"0609", 0, false, "RN123")
				);
		
		// 120, 140 and 180 show as 02:00.000, 02:20.000 and 03:00.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480,
				all_tanks_inject__no_weather,
				new ChallengerScenario ("MIZONE4", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 11, 180, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (120, 140, 180),
				"0610", 0, false, "RN123")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240,
				all_tanks_inject,
				new ChallengerScenario ("ENBO", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 13, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0611", 0, false, "RN123")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240, 
				all_tanks_inject,
				new ChallengerScenario ("LEPA", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 10, 180, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0612", 0, false, "RN123")
				);
		
		// The only entry using the deflated-tire state. 883.92, 914.4 and 975.36 m are 2900, 3000
		// and 3200 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.ShorterLand,
				240,
				all_tanks_inject__deflated_tire,
				new ChallengerScenario ("OM-0004", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (883.92f, 914.4f, 975.36f),
				"0613", 0, false, "RN123")
		);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastLand,
				240,
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("MIZONE4", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 0, 0, ChallengerWeatherCondition.WeatherState.CLOUDS, 0),
				new ChallengerTargets (80, 90, 110),
				"0614", 0, false, "RN123")
				);
		
		// StopHere with subType 2: 85, 90 and 95 show as 01:25.000, 01:30.000 and 01:35.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.StopHere,
				240,
				all_tanks_inject__rudder_not_working,
				new ChallengerScenario ("KSMF", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (85, 90, 95),
				"0615",
				2, false, "RN123")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.SoftLand,
				240,
				all_tanks_inject,
				new ChallengerScenario ("NCRG", false, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN, 9, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (0.914f, 1.524f, 2.743f),
				"0616", 0, false, "RN123")
				);
		
		// 70, 75 and 80 show as 01:10.000, 01:15.000 and 01:20.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTimeTakeOff,
				240,
				fuel_0_8_and_no_weather_and_no_speed_and_altimeter,
				new ChallengerScenario ("ENBO", true, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (70, 75, 80),
				"0617", 0, false, "RN123")
				);
		
		// 5943.6, 6400.8 and 7010.4 m are 19500, 21000 and 23000 ft.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FastTakeOff,
				240,
				all_engines_0_998_no_weather,
				new ChallengerScenario ("LEPA", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (5943.6f, 6400.8f, 7010.4f),
				"0618", 0, false, "RN123")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.FlyPath,
				240,
				all_tanks_inject,
				new ChallengerScenario ("OM-0004", true, _15_nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 8, 90, ChallengerWeatherCondition.WeatherState.NORMAL, 0),
				new ChallengerTargets (16000, 14000, 12000),
				"0619", 0, false, "RN123")
				);
		
		// 120, 130 and 180 show as 02:00.000, 02:10.000 and 03:00.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.TakeOffAndLanding,
				480,
				inject_left_flaps_notWorking_no_weather,
				new ChallengerScenario ("MIZONE4", false, _15_nose_ledderUnder_noWeather),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (120, 130, 180),
				"0620", 0, false, "RN123")
				);
		
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HedgeHopping,
				240,
				left_50,
				new ChallengerScenario ("KSMF", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAWN),
				new ChallengerTargets (3.6576f, 5.4864f, 7.62f),
				"0621", 0, false, "RN123")
				);
		
		// StopHere with subType 3: 80, 90 and 110 show as 01:20.000, 01:30.000 and 01:50.000.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.StopHere,
				240,
				all_tanks_inject,
				new ChallengerScenario ("NCRG", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.DAY, 7),
				new ChallengerTargets (80, 90, 110),
				"0622",
				3, false, "RN123")
				);
		
		// The last entry built; group 06 IDs run from 0600 to 0623.
		challengerCache.Add (
			new ChallengerBase (
				ChallengerBase.ChallengerType.HitPoint,
				240,
				all_tanks_inject__airbrake_not_working,
				new ChallengerScenario ("ENBO", true, nose_ledderUnder),
				new ChallengerWeatherCondition (ChallengerWeatherCondition.WeatherHours.NIGHT),
				new ChallengerTargets (18.288f, 24.384f, 30.48f),
				"0623", 0, false, "RN123"));
		// Returned only once every entry is added; later calls take the early return and get this
		// same list.
		return challengerCache;
	}

	/// <summary>
	/// Builds the ID from two numbers, each padded to two digits, so (4, 12) gives "0412" and (5,
	/// 0) gives "0500". First throws InvalidOperationException when no entry has that ID, and with
	/// duplicate IDs the earliest in list order would win.
	/// </summary>
	public static ChallengerBase getChallenger (int scenarioIndex, int challengerIndex) {
		// {0:00} pads but never truncates, so 100 yields a longer key that matches no entry.
		string key = String.Format ("{0:00}{1:00}", scenarioIndex, challengerIndex);
		return getAllChallengers ().Where (a => a.challengerID == key).First ();
	}

	/// <summary>
	/// Returns the cached challenges whose ID starts with the two-digit group, in catalog order
	/// rather than ID order: getChallengers(0) begins 0000, 0004, 0006, 0011. An unknown group
	/// gives an empty list.
	/// </summary>
	public static List<ChallengerBase> getChallengers (int scenarioIndex) {
		string ScenarioId = String.Format ("{0:00}", scenarioIndex);
		List <ChallengerBase> lists = getAllChallengers ();
		// ToList makes a new list, so adding to or removing from it leaves the cache alone; its
		// items are still the cached instances.
		return lists.Where (p => p.challengerID.Substring(0,2) == ScenarioId).ToList();
	}

	/// <summary>
	/// Sums starsAcquired over the sequence. Null or empty input gives 0. Three challenges holding
	/// gold, bronze and no record sum to 3 + 1 + 0 = 4.
	/// </summary>
	public static int getSumOfStarsOf(IEnumerable <ChallengerBase> lists) {
		int sum = 0;
		if (lists == null)
			return 0;
		foreach (ChallengerBase itemAdd in lists) {
			sum += itemAdd.starsAcquired;
		}
		return sum;
	}
	
}
