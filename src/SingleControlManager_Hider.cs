/*
 * Slides a control between its placed position and a position one control-size away in a chosen
 * direction. A 0 to 1 value, currentPosition, eases each frame toward targetPosition (1 for
 * hidden, 0 for shown), using hideVelocity and showVelocity for the two directions. The transform
 * is interpolated between the two coordinates, and Hided or Showed is sent once the move settles.
 * showAtStart reveals the control a single time after a delay.
 */
using UnityEngine;
using System.Collections;

public class SingleControlManager_Hider: MonoBehaviour  {
	public SingleControlManager target;
	
	public enum HideDirection {Up, Down, Left, Right};
	public HideDirection hideDirection;
	public bool startOut = true;
	
	public bool showAtStart = false;
	public float showAtStartAfter = 1f;
	
	/// <summary>
	/// Setting this only changes the goal; Update performs the movement.
	/// </summary>
	public bool isHide {
		get {return targetPosition == 1;}
		set {targetPosition = value ? 1 : 0;}
	}
	
	public float showVelocity = 10f;
	public float hideVelocity = 2f;
	
	private Vector3 hideCoordinate;
	private Vector3 showCoordinate;
	
	private float currentPosition = 1;
	private float targetPosition = 1;
	
	public bool isMoving {
		get {return currentPosition != targetPosition;}
	}
	
	void Awake() {
		// The offset is the target's full size, e.g. hiding Up with a height of 80 places the
		// hidden position 80 local units above.
		Vector3 size = (Vector3)target.getSizeForLocalcoordinate();
		showCoordinate = transform.localPosition;
		hideCoordinate = transform.localPosition;
		
		if (hideDirection == HideDirection.Up)
			hideCoordinate += Vector3.up * size.y;
		if (hideDirection == HideDirection.Down)
			hideCoordinate -= Vector3.up * size.y;
		if (hideDirection == HideDirection.Right)
			hideCoordinate += Vector3.right * size.x;
		if (hideDirection == HideDirection.Left)
			hideCoordinate -= Vector3.right * size.x;
		
		// The current value is matched to the goal, so no slide plays on the first frame.
		isHide = startOut;
		if (startOut) {
			transform.localPosition = hideCoordinate;
			currentPosition = 1;
			targetPosition = 1;
		} else {
			transform.localPosition = showCoordinate;
			currentPosition = 0;
			targetPosition = 0;
		}
	}
	
	void OnEnable() {
		if (showAtStart) {
			StartCoroutine(autoShow());
		}
	}
	
	IEnumerator autoShow() {
		yield return new WaitForSeconds(showAtStartAfter);
		isHide = false;
		// Cleared so a later OnEnable does not reveal the control again.
		showAtStart = false;
	}
	
	void Update() {
		if (currentPosition != targetPosition) {
			// Lerp by deltaTime times velocity covers a fixed share of the remaining distance,
			// e.g. 10 × 0.02 s moves 20% of it, so the motion slows near the end and needs the
			// snap below.
			if (currentPosition < targetPosition)
				currentPosition = Mathf.Lerp(currentPosition, targetPosition, Time.deltaTime * hideVelocity);
			else
				currentPosition = Mathf.Lerp(currentPosition, targetPosition, Time.deltaTime * showVelocity);
			// Within 0.01 the value snaps to the goal and the message is sent once, because the
			// outer check then fails on later frames.
			if (Mathf.Abs(currentPosition - targetPosition) < 0.01f) {
				currentPosition = targetPosition;	
				if (isHide)
					gameObject.SendMessage("Hided", SendMessageOptions.DontRequireReceiver);
				else
					gameObject.SendMessage("Showed", SendMessageOptions.DontRequireReceiver);
			}
			transform.localPosition = Vector3.Lerp(showCoordinate, hideCoordinate, currentPosition);
		}
	}
}
