/*
 * Base class for on-screen controls. It sizes and places the control in a virtual space 768 units
 * high, and drives the control's alpha through a small state machine. Awake computes scale and
 * position, then the starting show state, and Update advances that state every frame, including in
 * the editor. A press raises alpha to 1; a release holds it for sustainTime and then fades to
 * alphaOffAmount. ForceShow pins alpha at 1, and Evidence pulses a named child until it is
 * stopped. Subclasses draw the alpha through setAlpha and may override the evidence and size
 * hooks.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SingleControlManager : UIWidgetContainer
{
	public enum Side
	{
		BottomLeft,Left,TopLeft,Top,TopRight,Right,BottomRight,Bottom,Center, BetweenOrizontal,BetweenVertical
	}
	
	public Side side;
	public SingleControlManager relativeTo;
	public SingleControlManager relativeFrom;
	
	public SingleControlManager ProportionalHeight;
	public bool RealTimeRefreshPositionOnEditor = false;
	
	[HideInInspector]
	public bool Inizialized;
	
	
	public bool ForceShow;
	
	
	public bool manageSizeAndPos = true;
	public Vector2 phonePosition = Vector2.zero;
	public Vector2 tabletPosition = Vector2.zero;
	
	public float phoneHeight = 0.3f;
	public float tabletHeight = 0.5f;
   
    protected string fingerUpSpriteName = "finger_up";
    protected string fingerdownSpriteName = "finger";
	
	public float alphaOffAmount = 0.3f;
	public float timeForAlphaIn = 0.1f;
    public float timeForAlphaOut = 0.4f;
    public float sustainTime = 0.5f;
	
	
	public float timeDurationOfEvidence = 2f;
    public bool evidenceNeverEnd = true;
	public float timeForPulseOnEvidence = 0.25f;
	public float minPulseValueOnEvidence = 0.0f;
	
	
	/// <summary>
	/// Dynamics eases currentAlpha toward currentAlphaTarget. Sustain does the same until
	/// sustainEndTime, then targets alphaOffAmount. Solid holds alpha at 1 under ForceShow.
	/// Evidence pulses the evidence widget instead of easing.
	/// </summary>
	private enum ShowState
	{
		Dynamics,Evidence,Solid,Sustain
	}
	private ShowState showState;
    private float sustainEndTime;
	
	private float timeOfLastAlphaStateChange;
	protected float timeOfLastEvidenceStart;
	
	private float currentAlphaTarget;
	private float currentAlpha;
	
	protected bool isCurrentlyPressed = false;
	protected string evidenceVerb;
	
	
	protected UIWidget evidenceWidgetTarget;
    private UISprite clickEvidenceSpriteTarget;
    private bool isClickEvidence = false;


    public bool startDisabled = false;
    private bool _controlsDisabled = false;
	
	protected void ManageShowState(){
		
		// Solid with ForceShow still set needs no work.
		if (ForceShow && showState == ShowState.Solid)
			return;
			
		// When ForceShow is switched on, alpha jumps straight to full; when it is switched off,
		// the control fades back to alphaOffAmount.
		if (ForceShow && showState == ShowState.Dynamics ){
			currentAlpha = currentAlphaTarget = 1;
			setAlpha(currentAlpha);
			showState = ShowState.Solid;
		}
		if (!ForceShow && showState == ShowState.Solid){
			currentAlphaTarget = alphaOffAmount;
			showState = ShowState.Dynamics;
		}
		
		if (showState == ShowState.Evidence){
			float timeDelta = Time.time - timeOfLastEvidenceStart;
			
			// pulseTimer runs from 0 to 1 every timeForPulseOnEvidence seconds, and the sine of a
			// quarter turn of it rises from 0 to 1, remapped to the range minPulseValueOnEvidence
			// to 1. With a period of 0.25 s and 0.1 s elapsed, pulseTimer is 0.4 and the value is
			// about 0.59.
			float pulseTimer = (timeDelta%timeForPulseOnEvidence)/timeForPulseOnEvidence;
			
			setEvidence((Mathf.Abs(Mathf.Sin(pulseTimer*Mathf.PI/2))*(1 - minPulseValueOnEvidence))+ minPulseValueOnEvidence,evidenceVerb);
			
            // With evidenceNeverEnd set, evidence runs until StopEvidence is called.
            if (!evidenceNeverEnd && timeDelta > timeDurationOfEvidence)
				StopEvidence();
		}
		else
		{
            if (showState == ShowState.Sustain && Time.time > sustainEndTime){
                showState = ShowState.Dynamics;
                currentAlphaTarget = alphaOffAmount;
            }
            if (currentAlpha != currentAlphaTarget){
                // Each frame closes Time.deltaTime/timeForAlphaIn of the gap when brightening, and
                // Time.deltaTime/timeForAlphaOut when dimming; at 60 fps with 0.1 s, that is about
                // 17%. Values within 0.01 of the target snap to it so the easing ends.
                currentAlpha = Mathf.Lerp(currentAlpha,currentAlphaTarget,Time.deltaTime/(currentAlpha < currentAlphaTarget ? timeForAlphaIn : timeForAlphaOut));
                if (Mathf.Abs(currentAlpha - currentAlphaTarget) < 0.01f)
                    currentAlpha = currentAlphaTarget;
                setAlpha(currentAlpha);
            }
            
		}
		
	}
		
	
	/// <summary>
	/// Each enable treats the control as released, which starts a sustain when the state is
	/// Dynamics or Sustain.
	/// </summary>
	protected virtual void OnEnable(){
		OnPress(false);
	}
	
	/// <summary>
	/// In Evidence or Solid, only the pressed flag is kept; StopEvidence uses it to choose the next
	/// target.
	/// </summary>
	public virtual void OnPress(bool isPressed){
		isCurrentlyPressed = isPressed;
		if (showState == ShowState.Dynamics || showState == ShowState.Sustain)
            if (!isPressed){
                showState = ShowState.Sustain;
                sustainEndTime = Time.time + sustainTime;
            }
            else{
                showState = ShowState.Dynamics;
                currentAlphaTarget = 1;
            }
	}
	
	/// <summary>
	/// Repeating the running verb does nothing; a different verb hides the old one first.
	/// </summary>
	public void Evidence(string verb){
        if (showState == ShowState.Evidence && evidenceVerb.Equals(verb))
            return;
        if (showState == ShowState.Evidence)
            StopEvidence();
        
		evidenceVerb = verb;
		showState = ShowState.Evidence;
		timeOfLastEvidenceStart = Time.time;
		
		showEvidenceVerb(evidenceVerb);
		setEvidence(0,evidenceVerb);
	}
	
	/// <summary>
	/// The child named after the verb is shown, and verbs starting with "click" also use its
	/// UISprite for a finger animation. If the child or its widget is missing, the exception is
	/// caught and logged, and the target is cleared so that setEvidence does nothing.
	/// </summary>
	protected virtual void showEvidenceVerb(string verb){
		try{
			evidenceWidgetTarget = transform.Find(verb).GetComponent<UIWidget>();
            isClickEvidence = verb.StartsWith("click");
            if (isClickEvidence)
            {
                clickEvidenceSpriteTarget = transform.Find(verb).GetComponent<UISprite>();
            }
			evidenceWidgetTarget.gameObject.SetActive(true);
		}catch{
			evidenceWidgetTarget = null;
			Debug.LogError(gameObject.name+ " ha un problema con l'evidenza '"+verb+"', non è stato trovato l'oggetto corrispondente al verbo");
		}
	}
	
	/// <summary>
	/// Click evidence shows the widget only above 0.3 and shows the raised finger below 0.6, so
	/// each pulse goes hidden, then raised, then pressed. Other evidence sets the widget alpha
	/// directly.
	/// </summary>
	public virtual void setEvidence(float evidence,string verb){
        if (evidenceWidgetTarget == null)
            return;
        if (isClickEvidence)
        {
            evidenceWidgetTarget.gameObject.SetActive(evidence > 0.3f);
            setSpriteForClickSimulation(clickEvidenceSpriteTarget, evidence < 0.6f);
        }
        else
        {
            evidenceWidgetTarget.alpha = evidence;
        }
	}
    
    protected void setSpriteForClickSimulation(UISprite sprite , bool isUp)
    {
        // The raised sprite is 192 square and the pressed one 128 square; the size is written only
        // when it changes.
        const int upSize = 192;
        const int downSize = 128;
        int spriteWidth = (isUp ? upSize : downSize);
        sprite.spriteName = (isUp ? fingerUpSpriteName : fingerdownSpriteName);
        if (sprite.width != spriteWidth)
            sprite.width = sprite.height = spriteWidth;

    }
	
	protected virtual void hideEvidenceVerb(string verb){
		if (evidenceWidgetTarget == null)
			return;
		evidenceWidgetTarget.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Leaving evidence restores the alpha state. With ForceShow the control goes Solid at 1.
	/// Otherwise alpha restarts at 0.99 and eases to 1 if the control is still pressed, or to
	/// alphaOffAmount if not.
	/// </summary>
	public void StopEvidence(){
		if (showState != ShowState.Evidence)
            return;
			
		hideEvidenceVerb(evidenceVerb);
		if (ForceShow){
			currentAlpha = currentAlphaTarget = 1;
			setAlpha(1);
			showState = ShowState.Solid;
		}
		else
		{
			showState = ShowState.Dynamics;
			currentAlpha = 0.99f;
			currentAlphaTarget = isCurrentlyPressed ? 1 : alphaOffAmount;
		}
	}
	
	/// <summary>
	/// Maps alpha from the range alphaOffAmount to 1 onto 0 to 1. With alphaOffAmount 0.3, an alpha
	/// of 0.65 gives 0.5.
	/// </summary>
	protected float getVisibilityRatio(){
		return (currentAlpha - alphaOffAmount)/(1 - alphaOffAmount);
	}
    
    /// <summary>
    /// The child named Background defines the control's bounds; without one, the first UIWidget
    /// found in the children is used.
    /// </summary>
    public virtual UIWidget getBoundWidget()
    {
        Transform background = transform.FindChild("Background");
        if (background != null)
            return background.GetComponent<UIWidget>();
        else
            return this.GetComponentInChildren<UIWidget>();
    }
	
	/// <summary>
	/// Empty here; subclasses apply alpha to their own widgets.
	/// </summary>
	public virtual void setAlpha(float alpha){
	}

    /// <summary>
    /// Setting this also toggles the control's collider through setIsControlEnabled.
    /// </summary>
    public bool ControlsDisabled{
        get { return _controlsDisabled; }
        set{
            _controlsDisabled = value;
            setIsControlEnabled(!value);
        }
    }

    public virtual void setIsControlEnabled(bool enabled){
        if (collider)
            collider.enabled = enabled;
    }
	
	/// <summary>
	/// Height of the virtual UI space. Width follows the screen aspect, for example 768 * 16/9,
	/// about 1365, on a 16:9 screen.
	/// </summary>
	private static float NGUI_CAMERA_HEIGHT = 768;
	
	public Vector2 getSizeForLocalcoordinate(){
        return getTargetSize() * getScaleRatio();
	}
	
	/// <summary>
	/// Height is phoneHeight or tabletHeight as a fraction of 768, and width keeps the bound
	/// widget's aspect. For example, 0.3 gives 230.4, and a 100 by 50 widget becomes 460.8 by
	/// 230.4. With ProportionalHeight set, the widget size is instead scaled by that control's
	/// ratio.
	/// </summary>
	public virtual Vector2 getTargetSize(){
		if (ProportionalHeight != null)
		{
            return getBoundWidget().localSize * ProportionalHeight.getScaleRatio();
		}
		
		float targetHeight = phoneHeight;
		if (Master.IsTablet)
			targetHeight = tabletHeight;
		
		targetHeight *= NGUI_CAMERA_HEIGHT;
		
		
		UIWidget bWidget = getBoundWidget();
		
		Vector2 bSize = bWidget.localSize;
		
		float ratio = (float)targetHeight /bSize.y;
		
		float targetWidth = bSize.x * ratio;
		
		return new Vector2( targetWidth,targetHeight);
	}
    
    /// <summary>
    /// Factor that maps the bound widget's height onto the target height, 4.608 in the example
    /// above. With ProportionalHeight set, the factor is taken from that control, so linked
    /// controls share one scale.
    /// </summary>
    public float getScaleRatio(){
        if (ProportionalHeight != null)
        {
            return ProportionalHeight.getScaleRatio();
        }
        else
        {
            Vector2 bSize = getBoundWidget().localSize;
            return getTargetSize().y / bSize.y;
        }
    }
		
	/// <summary>
	/// Positions are in the virtual space, with the origin at the screen centre and the edges at
	/// plus or minus width/2 and 384. Relative placement calls getTargetSize and getTargetPos on
	/// relativeTo and relativeFrom, so it recurses through the chain of linked controls.
	/// </summary>
	public Vector3 getTargetPos(){
		
		Vector3 targetPos = new Vector3();
		float width = (float) Screen.width/ (float) Screen.height * NGUI_CAMERA_HEIGHT;
        
		// Without relativeTo, the side picks a screen edge, corner or the centre. The Between
		// sides need both references; without them an error is logged and targetPos stays zero
		// before the offset is added.
		if (relativeTo == null){
			if (side == Side.Bottom)
				targetPos = new Vector3(0,-NGUI_CAMERA_HEIGHT/2,0);
			if (side == Side.BottomLeft)
				targetPos = new Vector3(-width/2,-NGUI_CAMERA_HEIGHT/2,0);
			if (side == Side.BottomRight)
				targetPos = new Vector3(width/2,-NGUI_CAMERA_HEIGHT/2,0);
			if (side == Side.Top)
				targetPos = new Vector3(0,NGUI_CAMERA_HEIGHT/2,0);
			if (side == Side.TopLeft)
				targetPos = new Vector3(-width/2,NGUI_CAMERA_HEIGHT/2,0);
			if (side == Side.TopRight)
				targetPos = new Vector3(width/2,NGUI_CAMERA_HEIGHT/2,0);
			if (side == Side.Left)
				targetPos = new Vector3(-width/2,0,0);
			if (side == Side.Right)
				targetPos = new Vector3(width/2,0,0);
			if (side == Side.Center)
				targetPos = new Vector3(0,0,0);
			if (side == Side.BetweenOrizontal)
				Debug.LogError("Between need RelativeFrom");
			if (side == Side.BetweenVertical)
				Debug.LogError("Between need RelativeFrom");
		}
		else {
			if (relativeFrom == null)
			{
			Vector2 relSize = relativeTo.getTargetSize()/2;
			Vector3 relPos = relativeTo.getTargetPos();
            
			UIWidget bWidget = relativeTo.getBoundWidget();
			
			// These pivot shifts move relPos from the neighbour's pivot to its centre. For
			// example, a BottomLeft pivot at (-683, -384) with half size (115, 57) gives (-568,
			// -327). A Center pivot needs no shift.
			if (bWidget.pivot == UIWidget.Pivot.Bottom)
				relPos += new Vector3(0,relSize.y,0);
			if (bWidget.pivot == UIWidget.Pivot.BottomLeft)
				relPos += new Vector3(relSize.x,relSize.y,0);
			if (bWidget.pivot == UIWidget.Pivot.BottomRight)
				relPos += new Vector3(-relSize.x,relSize.y,0);
			if (bWidget.pivot == UIWidget.Pivot.Top)
				relPos += new Vector3(0,-relSize.y,0);
			if (bWidget.pivot == UIWidget.Pivot.TopLeft)
				relPos += new Vector3(relSize.x,-relSize.y,0);
			if (bWidget.pivot == UIWidget.Pivot.TopRight)
				relPos += new Vector3(-relSize.x,-relSize.y,0);
			if (bWidget.pivot == UIWidget.Pivot.Left)
				relPos += new Vector3(relSize.x,0,0);
			if (bWidget.pivot == UIWidget.Pivot.Right)
				relPos += new Vector3(-relSize.x,0,0);
				
			
			// The side then steps half the neighbour's size out from its centre, so Right lands on
			// the middle of its right edge, (-453, -327) in the example.
			if (side == Side.Bottom)
				targetPos = relPos + new Vector3(0,- relSize.y,0);
			if (side == Side.BottomLeft)
				targetPos = relPos + new Vector3(-relSize.x,-relSize.y,0);
			if (side == Side.BottomRight)
				targetPos = relPos + new Vector3(relSize.x,-relSize.y,0);
			if (side == Side.Top)
				targetPos = relPos + new Vector3(0,relSize.y,0);
			if (side == Side.TopLeft)
				targetPos = relPos + new Vector3(-relSize.x,relSize.y,0);
			if (side == Side.TopRight)
				targetPos = relPos + new Vector3(relSize.x,relSize.y,0);
			if (side == Side.Left)
				targetPos = relPos + new Vector3(-relSize.x,0,0);
			if (side == Side.Right)
				targetPos = relPos + new Vector3(relSize.x,0,0);
			if (side == Side.Center)
				targetPos = relPos + new Vector3(0,0,0);
			if (side == Side.BetweenOrizontal)
				Debug.LogError("Between need RelativeFrom");
			if (side == Side.BetweenVertical)
				Debug.LogError("Between need RelativeFrom");
			}
		
		else {
		
		Vector2 relStoSize = relativeTo.getTargetSize()/2;
		Vector3 relStoPos = relativeTo.getTargetPos();
		
		Vector2 relSfromSize = relativeFrom.getTargetSize()/2;
		Vector3 relSfromPos = relativeFrom.getTargetPos();
		
		UIWidget bWidget = relativeTo.getBoundWidget();
		UIWidget relativeFromWidget = relativeFrom.getBoundWidget();
		
		
		if (bWidget.pivot == UIWidget.Pivot.Bottom)
			relStoPos += new Vector3(0,relStoSize.y,0);
		if (bWidget.pivot == UIWidget.Pivot.BottomLeft)
			relStoPos += new Vector3(relStoSize.x,relStoSize.y,0);
		if (bWidget.pivot == UIWidget.Pivot.BottomRight)
			relStoPos += new Vector3(-relStoSize.x,relStoSize.y,0);
		if (bWidget.pivot == UIWidget.Pivot.Top)
			relStoPos += new Vector3(0,-relStoSize.y,0);
		if (bWidget.pivot == UIWidget.Pivot.TopLeft)
			relStoPos += new Vector3(relStoSize.x,-relStoSize.y,0);
		if (bWidget.pivot == UIWidget.Pivot.TopRight)
			relStoPos += new Vector3(-relStoSize.x,-relStoSize.y,0);
		if (bWidget.pivot == UIWidget.Pivot.Left)
			relStoPos += new Vector3(relStoSize.x,0,0);
		if (bWidget.pivot == UIWidget.Pivot.Right)
			relStoPos += new Vector3(-relStoSize.x,0,0);
		
		if (relativeFromWidget.pivot == UIWidget.Pivot.Bottom)
			relSfromPos += new Vector3(0,relSfromSize.y,0);
		if (relativeFromWidget.pivot == UIWidget.Pivot.BottomLeft)
			relSfromPos += new Vector3(relSfromSize.x,relSfromSize.y,0);
		if (relativeFromWidget.pivot == UIWidget.Pivot.BottomRight)
			relSfromPos += new Vector3(-relSfromSize.x,relSfromSize.y,0);
		if (relativeFromWidget.pivot == UIWidget.Pivot.Top)
			relSfromPos += new Vector3(0,-relSfromSize.y,0);
		if (relativeFromWidget.pivot == UIWidget.Pivot.TopLeft)
			relSfromPos += new Vector3(relSfromSize.x,-relSfromSize.y,0);
		if (relativeFromWidget.pivot == UIWidget.Pivot.TopRight)
			relSfromPos += new Vector3(-relSfromSize.x,-relSfromSize.y,0);
		if (relativeFromWidget.pivot == UIWidget.Pivot.Left)
			relSfromPos += new Vector3(relSfromSize.x,0,0);
		if (relativeFromWidget.pivot == UIWidget.Pivot.Right)
			relSfromPos += new Vector3(-relSfromSize.x,0,0);
				
		
		// BetweenOrizontal centres the control between relativeTo's right edge and relativeFrom's
		// left edge; BetweenVertical centres it between relativeTo's bottom edge and
		// relativeFrom's top edge.
		if (side == Side.BetweenOrizontal)
		{
			Vector3 targetA = relStoPos + new Vector3(relStoSize.x,0,0);
			Vector3 targetB = relSfromPos + new Vector3(-relSfromSize.x,0,0);
			targetPos = (targetA + targetB)/2;
		}
		else if (side == Side.BetweenVertical){
			Vector3 targetA = relStoPos + new Vector3(0,-relStoSize.y,0);
			Vector3 targetB = relSfromPos + new Vector3(0,+relSfromSize.y,0);
			targetPos = (targetA + targetB)/2;
		}
		else
			Debug.LogError("RelativeFrom can be used only for BetweenOrizontal/BetweenVertical");
		}
		}


        // The phone or tablet offset is in the control's unscaled units, so it is multiplied by
        // the scale ratio.
        float targetRatio = getScaleRatio();
		Vector2 offset = Master.IsTablet ?tabletPosition  :  phonePosition;
	    
		return targetPos + new Vector3(offset.x * targetRatio,offset.y * targetRatio,0);
	}
	
	public virtual void SetupPositionAndScale(){
		if (!manageSizeAndPos)
			return;
				
		float ratio = getScaleRatio();
		this.transform.localScale = new Vector3(ratio,ratio,1);
		
		// Subtracting the bound widget's scaled local offset puts that widget, rather than this
		// transform's origin, at the target position.
		this.transform.localPosition = getTargetPos() - getBoundWidget().transform.localPosition *getScaleRatio();
	}
	
	protected void SetupShowState(){
		
		// The starting state is full alpha with ForceShow, or alphaOffAmount otherwise.
		// startDisabled is applied here through ControlsDisabled.
		if (ForceShow){
			showState = ShowState.Solid;
			currentAlphaTarget = currentAlpha = 1;
		}
		else {
			showState = ShowState.Dynamics;
			currentAlpha = currentAlphaTarget = alphaOffAmount;
		}
        
		setAlpha(currentAlpha);
        ControlsDisabled = startDisabled;
	}
	
	/// <summary>
	/// Position and scale are set before the show state; Inizialized marks both as done.
	/// </summary>
	protected virtual void Awake(){
		SetupPositionAndScale();
		SetupShowState();
		Inizialized =true;
	}
	
	protected virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	protected virtual void Update ()
	{
		ManageShowState();
	}
}
