/*
 * Serializable store entry with IDs and a display price that defaults to "-".
 */
using UnityEngine;
using System;

[Serializable]
public class StoreItem {

	public string ID;
	public string ProductID;
	public string FormattedPrice ="-";
}
