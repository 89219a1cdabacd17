/*
 * UIButtonKeys that passes over the controls the player can't use now: an arrow key follows the
 * links of its direction, past hidden controls and disabled buttons, to the first usable one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIButtonKeysE : UIButtonKeys
{
	void OnKey(KeyCode key)
	{
		if (!enabled)
			return;

		List<UIButtonKeys> passed = new List<UIButtonKeys>();
		UIButtonKeys next = Link(this, key);
		while (next != null && next != this && !passed.Contains(next))
		{
			UIButton button = next.GetComponent<UIButton>();
			if (next.gameObject.activeInHierarchy && (button == null || button.isEnabled))
			{
				UICamera.selectedObject = next.gameObject;
				return;
			}
			passed.Add(next);
			next = Link(next, key);
		}
	}

	private static UIButtonKeys Link(UIButtonKeys from, KeyCode key)
	{
		switch (key)
		{
			case KeyCode.UpArrow: return from.selectOnUp;
			case KeyCode.DownArrow: return from.selectOnDown;
			case KeyCode.LeftArrow: return from.selectOnLeft;
			case KeyCode.RightArrow: return from.selectOnRight;
			default: return null;
		}
	}
}
