/*
 * Tints the sibling UIWidget from a popup list's OnSelectionChange message by matching the text
 * against seven color names; any other value leaves the color as it is. Because the script also
 * runs in edit mode, the widget is fetched on the first message rather than at startup.
 */
using UnityEngine;

/// <summary>
/// This script is made to respond to messages from the UIPopupList, setting the object's color to the popup list's selection.
/// Attach to widget(s) you want to be able to tint via the inspector.
/// </summary>

[RequireComponent(typeof(UIWidget))]
[AddComponentMenu("NGUI/Examples/Set Color on Selection")]
[ExecuteInEditMode]
public class SetColorOnSelection : MonoBehaviour
{
	UIWidget mWidget;

	void OnSelectionChange (string val)
	{
		if (mWidget == null) mWidget = GetComponent<UIWidget>();

		switch (val)
		{
			case "White": mWidget.color = Color.white; break;
			case "Red": mWidget.color = Color.red; break;
			case "Green": mWidget.color = Color.green; break;
			case "Blue": mWidget.color = Color.blue; break;
			case "Yellow": mWidget.color = Color.yellow; break;
			case "Cyan": mWidget.color = Color.cyan; break;
			case "Magenta": mWidget.color = Color.magenta; break;
		}
	}
}
