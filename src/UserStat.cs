/*
 * Plain container for player progress counts and a title string.
 */
using UnityEngine;

public class UserStat {
	public int scenariosCompleted;
	public int starsAcquired;
	public int aircraftAquired;
	public string title;
}
