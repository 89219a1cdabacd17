/*
 * Copies the engine's current touches into VirtualTouch objects, building the list once per frame
 * and returning that same list to later callers in the frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class VirtualTouch
{
	public static bool enabled = true;
	
	public Vector2 position;
	public Vector2 deltaPosition;
	public TouchPhase phase;
	public int fingerId;
	public int tapCount;
	
    
    public VirtualTouch(){
        fingerId = -99;
        tapCount = -99;
    }
    
    public VirtualTouch(Touch t){
		position = t.position;
		deltaPosition = t.deltaPosition;
		phase = t.phase;
		fingerId = t.fingerId;
		tapCount = t.tapCount;
    }
    private static int lastCalculation = -99;
    private static List<VirtualTouch> lastList;
    
    public static List<VirtualTouch> getVirtualTouches(){
        // A list cached earlier this frame is returned even if enabled was set false since.
        if(lastCalculation == Time.frameCount){
            return lastList;
        }
		
		List<VirtualTouch> s = new List<VirtualTouch>();
		
		if(!enabled){
		    // The empty result isn't cached, so each disabled call allocates a new list.
		    return s;
		}
		
		foreach(Touch tt in Input.touches){
			s.Add(new VirtualTouch(tt));
		}
		
		lastCalculation = Time.frameCount;
		lastList = s;
		
		return s;
    }
}
