using UnityEngine;

/// <summary>
/// Attaching this script to a scroll view's content will make the scroll view
/// center on the currently selected child when it is selected, enabled or
/// when the scroll view stops being dragged.
/// </summary>

public class UICenterOnSelected : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
    public float springStrength = 8f;

	UIScrollView mDrag;
	GameObject mCenteredObject;
	
	public GameObject centeredObject { get { return mCenteredObject; } }
	
	void OnSelect () { Recenter(); }
	void OnEnable () { Recenter(); }

	/// <summary>
	/// Recenter the scroll view when dragging ends.
	/// </summary>

	void OnDragFinished () { if (enabled) Recenter(); }

	/// <summary>
	/// Recenter the scroll view on the selected child.
	/// </summary>

	public void Recenter ()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIScrollView>(gameObject);
           
            
            if (mDrag == null)
			{
				enabled = false;
				return;
			}
			else
			{
				mDrag.onDragFinished = OnDragFinished;
                if (mDrag.horizontalScrollBar != null) mDrag.horizontalScrollBar.onDragFinished = OnDragFinished;
                if (mDrag.verticalScrollBar != null) mDrag.verticalScrollBar.onDragFinished = OnDragFinished;
			}
		}

		if (mDrag.panel == null)
			return;

		Vector4 clip = mDrag.panel.clipRange;
		Transform dt = mDrag.panel.cachedTransform;
		Vector3 center = dt.localPosition;
		center.x += clip.x;
		center.y += clip.y;
		center = dt.parent.TransformPoint(center);
        
        
		mDrag.currentMomentum = Vector3.zero;

		Transform target=null;

		
		Transform t = transform;
		foreach(UIButtonKeys child in t.GetComponentsInChildren<UIButtonKeys>()){
			GameObject childObject=child.gameObject;
			if(childObject==UICamera.selectedObject){
				target=child.transform;
				break;
			}
		}
		
	
		if (target != null)
		{
			 
			 GetComponent<UICenterOnChild>().CenterOn(target.gameObject.transform);
		}
		else
		{
			mCenteredObject = null;
		}
	}
}
