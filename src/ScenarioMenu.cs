/*
 * Base panel for one scenario in a scenario menu. It swaps the Title and BoxInApp children by
 * purchase state and runs a fade in Update. Out fades ButtonsPanel to transparent and calls
 * initInterface to rebuild the content; In then fades it back and starts the typewriter for the
 * info text. Subclasses fill in the hooks for info text, lock rules and content, and the
 * typewriter checks canContinueWriteInfoText every frame so that a subclass can cut a stale
 * message.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScenarioMenu : MonoBehaviour
{
	public string ScenarioID;
	public int ProductID;

	public UILabel infoLabel;

	public UIWidget ButtonsPanel;

	protected float startTime;
	protected enum AnimationState { Stop, Out, In }
	protected AnimationState animationState = AnimationState.Stop;
	
	public float animationTime = 0.25f;

	public GameObject ScenarioPanelReference;

	protected bool levelLocked;

	protected MenuViewWithScenarios menuViewWithScenarios;

	protected virtual void Awake()
	{
		infoLabel.text = string.Empty;
		// The buttons stay invisible until a fade-in or a subclass sets the alpha.
		ButtonsPanel.alpha = 0;

		// Expects the MenuViewWithScenarios two transform levels up.
		menuViewWithScenarios = transform.parent.parent.GetComponent<MenuViewWithScenarios>();
	}

	public void refreshPurchaseState()
	{
		bool purchased = this.purchased();

		ScenarioPanelReference.transform.Find("Title").gameObject.SetActive(purchased);
		ScenarioPanelReference.transform.Find("BoxInApp").gameObject.SetActive(!purchased);
	}

	protected virtual bool isLevelLocked()
	{
		if (!purchased()){
			return true;
		}

		return false;
	}

	protected virtual string getInfoText()
	{
		return string.Empty;
	}

	protected virtual int getInfoTextMessageId()
	{
		return 0;
	}

	protected virtual void updateInfoText()
	{
		string messageWrapped;
		infoLabel.Wrap(getInfoText(), out messageWrapped);

		infoLabel.text = string.Empty;
		StartCoroutine(animateText(messageWrapped, getInfoTextMessageId()));
	}

	protected virtual bool canContinueWriteInfoText(int messageId)
	{
		return true;
	}

	protected IEnumerator animateText(string message, int _messageId)
	{
		int messageId = _messageId;
		yield return new WaitForSeconds(0.5f);

		float letterPause = 0.01f;
		float startTimeText = Time.time;
		float progress = 0;
		// Reveals 0.01 s per character after a 0.5 s wait, e.g. a 200-character message takes 2 s.
		float duration = message.Length * letterPause;
		
		while (progress < 1 && canContinueWriteInfoText(messageId))
		{
			progress = Mathf.Clamp01((Time.time - startTimeText) / duration);
			
			int messageUtil = (int)(message.Length * progress);
			string result = message.Substring(0, messageUtil);
			
			int needToCreate = result.Count(a => a == '[');
			int needToClose = result.Count(a => a == ']');
			
			// A cut that falls inside a bracketed tag is extended to its closing ']' and the start
			// time is moved back to match, e.g. "ab[xyz]c" cut at 4 shows "ab[xyz]" and shifts by
			// 0.02 s. If no ']' follows, IndexOf gives -1 and that frame shows an empty string.
			if (needToCreate > needToClose)
			{                       
				int utilEndForClosing = message.IndexOf(']', messageUtil);
				result = message.Substring(0, utilEndForClosing + 1);
				
				startTimeText -= (utilEndForClosing - messageUtil) * letterPause;
			}
			
			infoLabel.text = result;
			
			yield return null;
		}
		
		// A stopped message is wiped so it does not stay half-written.
		if (!canContinueWriteInfoText(messageId))
			infoLabel.text = string.Empty;
	}

	protected bool purchased()
	{
		return ProductScenarioInformations.isProductPurchased(ProductID);
	}

	protected virtual void initInterface()
	{
		
	}

	private void Update()
	{
		if (animationState == AnimationState.Stop)
			return;

		if (animationState == AnimationState.Out)
		{
			float incrementalProgress = Mathf.Clamp01((Time.time - startTime) / animationTime);

			ButtonsPanel.alpha = 1f - incrementalProgress;

			if (incrementalProgress == 1)
			{
				initInterface();

				StopCoroutine("animateText");
				infoLabel.text = string.Empty;

				animationState = AnimationState.In;
				startTime = Time.time;
			}
		}
		else
		{
			float incrementalProgress = Mathf.Clamp01((Time.time - startTime) / animationTime);

			ButtonsPanel.alpha = incrementalProgress;

			if (incrementalProgress == 1)
			{
				animationState = AnimationState.Stop;
				updateInfoText();
			}
		}
	}

    public void Shop()
    {
        if (Master.LiteVersion)
        {
            MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
            MenuViewShopAndMore.ProductID = ProductID;
            MenuMaster.instance.LoadView("ShopAndMore");
        }
    }
}
