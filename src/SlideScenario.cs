/*
 * Pages horizontally through a list of scenario menus by touch drag, mouse drag or the Next and
 * Prev buttons. Update turns drag distance into a page change and eases this transform and
 * PanelScenario toward the current page each frame. Every page change goes through OnPageChanged,
 * which refreshes the arrows, starts the cross-fade and saves the selected scenario ID;
 * CrossFadeMiddle swaps which scenario menu is active. page indexes Scenarios, so pages must not
 * exceed the list count.
 */
using UnityEngine;
using System.Collections.Generic;


public class SlideScenario : MonoBehaviour
{
	public UIButton Next;
	public UIButton Prev;
	
	public Transform PanelScenario;
	public Transform PanelAircrafts;
	public UIScrollBar ScrollBar;
	public MenuCrossFade CrossFade;
	
	/// <summary>
	/// True once a drag has moved past its dead zone; cleared when the drag ends.
	/// </summary>
	[HideInInspector]
	public bool Slided = false;
	
	[HideInInspector]
	protected ScenarioMenu	ActiveScenario;
	
	public List<ScenarioMenu> Scenarios;
	
	protected bool dragging = false;
	protected bool started = false;
	
	public int pages = 1;
	public float pagesize = 1;
	
	protected int page = 0;
	/// <summary>
	/// -1 means no touch is being tracked.
	/// </summary>
	protected int fingerId = -1;
	protected Rect rectBoundingBox = new Rect();
	
	/// <summary>
	/// Current drag offset as a fraction of screen width; zero makes Update ease back to the page
	/// position.
	/// </summary>
	protected float deltaX = 0;
	protected float firstX;
	
	protected float lastTime;
	
	/// <summary>
	/// PanelScenario's starting local position, the anchor for all its page offsets.
	/// </summary>
	protected Vector3 PanelnitPos;
	
	
	/// <summary>
	/// Width of one page in PanelScenario's local units.
	/// </summary>
	protected float virtualWidth;

	void Awake()
	{
		PanelnitPos = PanelScenario.localPosition;
		// Touches and clicks count only in the band from 45% to 95% of screen height (screen y
		// grows upward), across the full width.
		rectBoundingBox = new Rect(0, Screen.height * 0.45f, Screen.width, Screen.height * 0.5f);
		
		GameObject uiRoot = GameObject.Find("UI Root");
		// Screen width in UI Root units: with scale 0.002 on a 1920x1080 screen, 500 * 2 / 1080 *
		// 1920 gives about 1778.
		virtualWidth = 1.0f / uiRoot.transform.localScale.x * 2.0f / Screen.height * Screen.width;
	}
	
	protected virtual void OnEnable()
	{
		SetDraggingOff();
		
		// If no scenario matches, page keeps its previous value.
		for(int i=0; i<Scenarios.Count; ++i)
		{	
			if(Master.CampaignScenario == Scenarios[i].ScenarioID)
			{
				page = i;
				transform.position = new Vector3(-page,0,0);
				
				// Starts one virtualWidth further left than the page's rest position, so Update
				// slides the panel in.
				PanelScenario.localPosition = new Vector3(PanelnitPos.x - page * virtualWidth - virtualWidth, PanelnitPos.y, PanelnitPos.z);
				
				break;
			}
		}
		
		OnPageChanged();
	}
	
	public void NextPage()
	{
		// No bounds check here; the ends are guarded by setScrollImages disabling the buttons.
		page = page + 1;
		OnPageChanged();
		
		if(Next.isEnabled)
			Next.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
	}
	
	public void PrevPage()
	{
		page = page - 1;
		OnPageChanged();
		
		if(Prev.isEnabled)
			Prev.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
	}
	
	protected void BoxKeyUp()
	{
		if(Master.InputKeyboard)
		{
			// When both arrows are enabled, Next is assigned last and ends up selected.
			if(Prev.isEnabled)
			{
				UICamera.currentScheme = UICamera.ControlScheme.Controller;
				UICamera.selectedObject = Prev.gameObject;
			}
			
			
			if(Next.isEnabled)
			{
				UICamera.currentScheme = UICamera.ControlScheme.Controller;
				UICamera.selectedObject = Next.gameObject;
			}
		}
	}
	
	protected void OnDisable()
	{
		if(ActiveScenario!=null)
			ActiveScenario.gameObject.SetActive(false);
	}
	

	public virtual void OnPageChanged()
	{
			setScrollImages();
			CrossFade.CrossFade();
			
			Master.CampaignScenario = Scenarios[page].ScenarioID;
			PlayerPrefs.SetString("Scenario", Master.CampaignScenario);
	}
	
	protected virtual void CrossFadeMiddle()
	{		
		if(ActiveScenario!=null)
			ActiveScenario.gameObject.SetActive(false);
		
		ActiveScenario = Scenarios[page];
		ActiveScenario.gameObject.SetActive(true);
		
		// Keeps the current scheme when an arrow already holds the keyboard selection.
		if(UICamera.selectedObject!=Next.gameObject && UICamera.selectedObject!=Prev.gameObject && Master.InputKeyboard) 
		{
			UICamera.currentScheme = UICamera.ControlScheme.Controller;
		}
	}
	
	protected void setScrollImages()
	{
		if(Next != null) 
		{
			if(page < pages-1) 
			{
				Next.isEnabled = true;	
				Next.GetComponent<UISprite>().alpha = 1.0f;
				
				Next.gameObject.SetActive(true);
			}
			else 
			{
				Next.GetComponent<UISprite>().alpha = 0.0f;
				
				// Moves keyboard focus off an arrow before it is hidden, onto the arrow that
				// remains.
				if(UICamera.selectedObject == Next.gameObject && Master.InputKeyboard)
				{
						UICamera.selectedObject = Prev.gameObject;
				}
				
				Next.isEnabled = false;	
				
				Next.gameObject.SetActive(false);
			}
		}
		
		if(Prev != null) 
		{
			if(page > 0)
			{
				Prev.isEnabled = true;
				Prev.GetComponent<UISprite>().alpha = 1.0f;
				
				Prev.gameObject.SetActive(true);
			}
			else 
			{
				if(UICamera.selectedObject == Prev.gameObject && Master.InputKeyboard)
				{
						UICamera.selectedObject = Next.gameObject;
				}
				
				Prev.isEnabled = false;
				Prev.GetComponent<UISprite>().alpha = 0.0f;
				
				Prev.gameObject.SetActive(false);
			}
		}
	}
	
	public virtual void SetPage(float OffsetX, float OffsetY)
	{
		OffsetX += this.transform.position.x;
		OffsetY += this.transform.position.y;
		
			
		// The page is the absolute offset divided by the page size, rounded down: offset -0.3 with
		// position -2 gives 2.3, so page 2. OnPageChanged runs only when the page actually
		// changes.
		if(page != Mathf.FloorToInt(Mathf.Abs(OffsetX) / pagesize))
		{
			page = Mathf.FloorToInt(Mathf.Abs(OffsetX) / pagesize);
			{
				OnPageChanged();
			}
		}
	}
	

	public void SetDraggingOff()
	{
		dragging = false;
		fingerId = -1;
		Slided = false;
	}

	protected virtual void Update () 
	{
		if(!Master.InputKeyboard)
		{			
			foreach(Touch touch in Input.touches)
			{	
				switch(touch.phase)
				{
				case TouchPhase.Began:
					
					if(!rectBoundingBox.Contains(touch.position))
					{
						// A touch starting outside the band ends Update for this frame, skipping
						// the easing below.
						return;
					}
					
					if(!dragging)
					{
						// Only the first finger down starts a drag; others are ignored until it
						// ends.
						fingerId = touch.fingerId;
						firstX = touch.position.x / Screen.width;
						
						dragging = true;
					}	
					
					break;
			
					case TouchPhase.Moved:
						
						if(dragging && touch.fingerId == fingerId)
						{
							deltaX = touch.position.x / Screen.width - firstX;
							
							// Dead zone: moves under 5% of screen width count as no drag.
							if(Mathf.Abs(deltaX) > 0.05f)
							{
								Slided = true;
							}
							else
								deltaX = 0.0f;
						}
						
						break;
				
						case TouchPhase.Ended:
							
							if(dragging && touch.fingerId == fingerId)
							{
								int selectedPage = page;
								
								// Dragging right by more than 15% of a page goes back one page and
								// dragging left goes forward, clamped to the first and last page.
								if(deltaX > (0.15f * pagesize))
									selectedPage = Mathf.Max(0, page - 1);
								else if(deltaX < -(0.15f * pagesize))
									selectedPage = Mathf.Min(pages-1, page + 1);
								
								if(selectedPage != page)
								{
									page = selectedPage;
									OnPageChanged();
								}
								
								deltaX = 0.0f;
								fingerId = -1;
								Slided = false;
								
								dragging = false;
							}
							break;

						case TouchPhase.Canceled:

							if(dragging && touch.fingerId == fingerId)
							{
								deltaX = 0.0f;
								SetDraggingOff();
							}
							break;
				}
				
				
			}
		}
		else
		{
			if(!dragging)
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(!rectBoundingBox.Contains(Input.mousePosition))
					{
						return;
					}
					
					firstX = Input.mousePosition.x / Screen.width;
					
					dragging = true;
				}
			}
			else
			{
				if(Input.GetMouseButtonUp(0))
				{
					int selectedPage = page;
					
					// Mouse drags use a fixed 20% threshold; their 1% dead zone only sets Slided,
					// and deltaX keeps the small offset.
					if(deltaX > 0.2f)
						selectedPage = Mathf.Max(0, page - 1);
					else if(deltaX < -0.2f)
						selectedPage = Mathf.Min(pages-1, page + 1);
					
					if(selectedPage != page)
					{
						page = selectedPage;
						OnPageChanged();
					}
					
					deltaX = 0.0f;
					
					dragging = false;
					Slided = false;
					return;
				}
				else
				{
					deltaX = Input.mousePosition.x / Screen.width - firstX; 
					
					if(Mathf.Abs(deltaX) > 0.01f)
					{
						Slided = true;
					}
				}
			}
		}
		
		if(deltaX == 0)
		{
			
			
			// Eases toward the page position using real time since the previous Update, so it
			// still moves when the time scale is 0; the panel uses Time.deltaTime instead.
			transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, -page * pagesize, (Time.realtimeSinceStartup-lastTime) * 10f), transform.localPosition.y, transform.localPosition.z);
			
			PanelScenario.localPosition = new Vector3(Mathf.Lerp(PanelScenario.localPosition.x, PanelnitPos.x - page * virtualWidth, Time.deltaTime * 10f), PanelScenario.localPosition.y, PanelnitPos.z);
		}
		else
		{
			// While dragging, both follow the pointer directly: this transform by deltaX, the
			// panel by deltaX scaled to virtualWidth.
			transform.localPosition = new Vector3(-page * pagesize + deltaX, transform.localPosition.y, transform.localPosition.z);
			PanelScenario.localPosition = new Vector3(PanelnitPos.x - page * virtualWidth + deltaX * virtualWidth, PanelnitPos.y, PanelnitPos.z);
		}
		
		
		
		// The scrollbar fades in quickly while dragging and out slowly otherwise.
		if(!dragging)
			ScrollBar.alpha = Mathf.Lerp(ScrollBar.alpha, 0.0f, Time.deltaTime * 3f);
		else
			ScrollBar.alpha = Mathf.Lerp(ScrollBar.alpha, 1.0f, Time.deltaTime * 10f);

		
		// With pagesize 1 and five pages, page 2 sits at x = -2, giving 0.5.
		ScrollBar.value = (-transform.position.x)/(pages-1);
		
		lastTime = Time.realtimeSinceStartup;
	}
}
