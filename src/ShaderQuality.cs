/*
 * Each frame, sets the global shader LOD to 100 times the quality level plus one (level 0 gives
 * 100, level 5 gives 600), writing it only on change.
 */
using UnityEngine;

/// <summary>
/// Sets the global maximum shader LOD based on the current quality level.
/// </summary>

[AddComponentMenu("NGUI/Examples/Shader Quality")]
[ExecuteInEditMode]
public class ShaderQuality : MonoBehaviour
{
	int mCurrent = 600;

	void Update ()
	{
		// Adjust the max LOD based on the current quality
		int val = (QualitySettings.GetQualityLevel() + 1) * 100;

		if (mCurrent != val)
		{
			mCurrent = val;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
