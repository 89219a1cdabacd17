/*
 * On Awake, exposes its transform through the static root, so the last instance to awaken wins.
 */
using UnityEngine;

/// <summary>
/// This script lets you re-parent a "dragged" object into a different container, such as a scroll view.
/// Attach it to where you want your dragged objects to be parented to, for instance your UI's root.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Root")]
public class DragDropRoot : MonoBehaviour
{
	static public Transform root;

	void Awake () { root = transform; }
}
