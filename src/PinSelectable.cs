/*
 * Pin with selected and normal graphics that the Selected setter toggles, each null-checked.
 * InnerClick and SelectedChanged are empty hooks, and the setter calls neither.
 */
using UnityEngine;

public class PinSelectable : PinClickable {

	public GameObject GoSelected;
	public GameObject GoNormal;

	protected bool selected = false;
	virtual public bool Selected
	{
		set {
			selected = value;
			if (selected)
			{
				if (GoSelected != null)
					GoSelected.SetActive(true);
				if (GoNormal != null)
					GoNormal.SetActive(false);
			}
			else
			{
				if (GoSelected != null)
					GoSelected.SetActive(false);
				if (GoNormal != null)
					GoNormal.SetActive(true);
			}
		}
		get {
			return selected;
		}	
	}
	
	public virtual void InnerClick(Vector2 RelativePosition)
	{	
	}
	
	public virtual void SelectedChanged()
	{
	}
}
