/*
 * On an NGUI click message, loads the named level; a null or empty name does nothing.
 */
using UnityEngine;

/// <summary>
/// Very simple script that loads the specified level when this object gets clicked on.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;

	void OnClick () { if (!string.IsNullOrEmpty(levelName)) Application.LoadLevel(levelName); }
}
