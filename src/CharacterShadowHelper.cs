/*
 * Forwards its camera render callbacks to the parent's CharacterShadow, found once in Start.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CharacterShadowHelper : MonoBehaviour
{
	private CharacterShadow shadow;
	
	private void Start()
	{
		this.shadow = (CharacterShadow)this.transform.parent.GetComponent(typeof(CharacterShadow));
	}
	
	private void OnPreCull()
	{
		this.shadow.OnPreCull();
	}
	
	private void OnPostRender()
	{
		this.shadow.OnPostRender();
	}
}
