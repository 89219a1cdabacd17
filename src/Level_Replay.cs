/*
 * Records and plays back a replay of the level. While the game is PLAYING, FixedUpdate takes a
 * ReplayFrame of every object in ReplayObjectList about every frameSpan seconds and keeps only the
 * newest 3600. In replay mode, FixedUpdate instead pushes those frames back into each ReplayObject
 * in order and rewinds at the end. InitReplay must run first: it picks the starting frame, swaps
 * weather effects for replay versions, freezes Time.timeScale, applies the first frame and
 * collects the scene's ReplayCamera objects that SetReplayCamera and NextReplayCamera switch
 * between. StartReplay, PlayPauseReplay and StopReplay then only toggle timeScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level_Replay : Level{

 	/// <summary>
 	/// -2 means no camera has been chosen yet, -1 means the follow view (main camera under
 	/// CameraGroup), and 0 or more indexes replayCameras.
 	/// </summary>
 	protected int replayCameraIndex=-2;
	protected List<ReplayCamera> replayCameras;
	protected List<ReplayFrame> replayFrames=new List<ReplayFrame>();
	
	protected float replayTime=0.0F;
	protected float lastReplayFrame=0.0F;
	protected float lastFrame=0.0F;
	/// <summary>
	/// About 30 frames per second, which matches the replayIndex/30 conversion in InitReplay; 3600
	/// frames × 0.0334 s keeps roughly the last 120 seconds.
	/// </summary>
	protected float frameSpan=0.0334F;
	
	public int replayIndex=0;
	
	public int ReplayFrameCount{get{return replayFrames.Count;}}
	
	public ReplayCamera ActiveReplayCamera {
		get {
			if(replayCameraIndex==-1) return null;
			else return replayCameras[replayCameraIndex];
		}
	}
	
	protected override void FixedUpdate()
	{
		if(Master.Replay) {
			replayTime+=Time.deltaTime;
			
			// lastReplayFrame is set to replayTime rather than advanced by frameSpan, so at most
			// one frame is applied per step and playback never catches up after a long step.
			if((replayTime-lastReplayFrame)>frameSpan){
				lastReplayFrame=replayTime;
				foreach(GameObject go in ReplayObjectList){
					// Objects with no entry in this frame keep their current state.
					if(replayFrames[replayIndex].ObjectFrames.ContainsKey(go) )
						go.GetComponent<ReplayObject>().SetReplayFrame(replayFrames[replayIndex].ObjectFrames[go]);
				}
				
				// On the last frame, InitReplay(0) rewinds and freezes time, and the replay menu,
				// if shown, is told recording has stopped.
				if(replayIndex==replayFrames.Count-1) {
					InitReplay(0);
					MenuViewReplay mv = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
					if(mv!=null)
						mv.RecStop();
				}else replayIndex++;
				
				if(replayCameraIndex>-1) replayCameras[replayCameraIndex].AnimationStep();
			}
		} else {
			if(Master.GameState==eGameState.PLAYING){
				if((LevelTime-lastFrame)>frameSpan){
					lastFrame=LevelTime;
					// Ring buffer: once 3600 frames are held, the oldest is dropped before each
					// new one is added.
					if(replayFrames.Count==3600){
	 					replayFrames.RemoveAt(0);
					}
					ReplayFrame rf=new ReplayFrame();
					foreach(GameObject go in ReplayObjectList)
						rf.ObjectFrames.Add(go, go.GetComponent<ReplayObject>().RecordReplayFrame());
			
					replayFrames.Add(rf);
				}
			}
			// Normal level updates run only outside replay mode.
			base.FixedUpdate();
		}
		
	}

	public int GetReplayFramesCount(){		
		return replayFrames.Count;
	}
	
	public override void InitReplay (int index){
		// index chooses a fifth of the recording: with 600 frames and index 2, 600/5×2 = 240.
		replayIndex=Mathf.FloorToInt(ReplayFrameCount/5F*index);
		
		if(replayIndex==0) 
			replayIndex=Mathf.Clamp(30, 0, Mathf.Max(0, ReplayFrameCount-1));
		
		if(replayFrames.Count>0){
			ObjectFrameAircraft activeFrame = (ObjectFrameAircraft)replayFrames[replayIndex].ObjectFrames[ActiveAircraft.gameObject];
			// If the aircraft is recorded as exploded at the chosen start, the previous fifth is
			// tried, e.g. 3 → 2 → 1; at index 0 no check stops it.
			if(activeFrame.StatoAereo == eAereoState.ESPLOSO && index>0){
				InitReplay( index-1);
				return;
			}
		}
		
		Manager.instance.GUIMessage.Stop();	
		
		
		GameObject rain = GameObject.Find ("Rain(Clone)");
		if(rain!= null)
		{
			Destroy (rain);
			Instantiate (Resources.Load("Scene/RainReplay"));
		}
		
		
		GameObject snow = GameObject.Find ("Snow(Clone)");
		if(snow!= null)
		{
			Destroy (snow);
			Instantiate (Resources.Load("Scene/SnowReplay"));
		}
		
		GameObject storm = GameObject.Find ("Storm(Clone)");
		if(storm!= null)
		{
			Destroy (storm);
			Instantiate (Resources.Load("Scene/StormReplay"));
		}
		
		// Playback stays frozen until StartReplay or PlayPauseReplay sets timeScale back to 1.
		Time.timeScale=0;
		
		if(replayFrames.Count==0) return;
		
		ActiveAircraft.goModelDestroyed.GetComponent<AircraftBrokeManager>().Reset();
		
		foreach(GameObject go in ReplayObjectList){
			if(replayFrames[replayIndex].ObjectFrames.ContainsKey(go) )
				go.GetComponent<ReplayObject>().InitReplay(replayFrames[replayIndex].ObjectFrames[go]);
		
		}
				
		if(!WeatherSet.ActiveWeatherSet.Lights){
			foreach(GameObject go in GameObject.FindGameObjectsWithTag("LandingLights"))
				go.SetActive(false);
		} 
		
		if(QualitySettings.GetQualityLevel()==0){
			foreach(GameObject go in GameObject.FindGameObjectsWithTag("LandingLights")){
				foreach(Light light in go.GetComponentsInChildren<Light>()){
					light.enabled = false;
				}
			}
		}
		
		replayCameras=new List<ReplayCamera>();
		foreach(Object o in GameObject.FindObjectsOfType(typeof(ReplayCamera)))
			replayCameras.Add(o as ReplayCamera);
		
		for(int i=0; i!=replayCameras.Count; ++i){
			// The first Important camera is taken only while the index is still -2; if none is
			// Important, -2 reaches SetReplayCamera, which switches to the follow view and stores
			// -1.
			if(replayCameras[i].Important && replayCameraIndex==-2){
				replayCameraIndex=i;
				break;
			}
		}
		
		SetReplayCamera(replayCameraIndex);
		
		InputManager.ActiveInputManager.ResetView(true);
		// Frame index converted to seconds at 30 frames per second, e.g. frame 240 gives 8.0, so
		// the next frame is taken after frameSpan.
		lastReplayFrame=replayIndex/30.0F;
		replayTime=replayIndex/30.0F;
		
	}
	
	public override void StartReplay(){
		if(replayFrames.Count==0) return;
		
		ActiveAircraft.ReplayPauseChanged(false);
		
		Time.timeScale=1;
	}
	
	
	public override void PlayPauseReplay(){
		if(replayFrames.Count==0) return;
		
		if(Master.Replay){
			// Toggles between paused and playing, telling the aircraft each time.
			if(Time.timeScale==1){
				Time.timeScale=0;
				ActiveAircraft.ReplayPauseChanged(true);
			}else{
				if(!Master.Replay){				
					Level.ActiveLevel.InitReplay(0);
				}
				
				Time.timeScale=1;
				ActiveAircraft.ReplayPauseChanged(false);
			}
		}
		
	}
	
		
	/// <summary>
	/// Only pauses; the position in the recording is kept.
	/// </summary>
	public override void StopReplay(){
		if(replayFrames.Count==0) return;
		
		if(Master.Replay){
			Time.timeScale=0;
			ActiveAircraft.ReplayPauseChanged(true);	
		}
	}
	
	/// <summary>
	/// Every replay camera is disabled first so only the chosen one stays active; a negative Index
	/// returns the main camera to a fixed follow pose.
	/// </summary>
	public override void SetReplayCamera(int Index){
		foreach(ReplayCamera rc in replayCameras)
			rc.enabled=false;
		
		if(Index>=0){
			replayCameraIndex=Index;
			replayCameras[replayCameraIndex].enabled=true;
			
			if(QualitySet.RealtimeShadows)
				Shadow.GetComponent<ShadowFollow>().SetLowShadow(replayCameras[replayCameraIndex].UseLowShadows);
			
		}else{
			if(QualitySet.RealtimeShadows)
				Shadow.GetComponent<ShadowFollow>().SetLowShadow(false);
			MainCamera.transform.parent=CameraGroup.transform;
			MainCamera.transform.localPosition=Vector3.zero;	
			MainCamera.transform.localEulerAngles=Vector3.zero;
			
			MainCamera.camera.fieldOfView=60;
			replayCameraIndex=-1;
			MainCamera.camera.nearClipPlane=0.5F;
			MenuViewReplay mv = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
			if(mv!=null)
				mv.CameraTitle.text="FOLLOW";
		}
		InputManager.ActiveInputManager.ResetView(true);
			
	}
	
	public override void NextReplayCamera(){
		int mask=40960;
		
		if(replayFrames.Count==0) return;
		
		bool c=false;
		// Searches only cameras after the current one; from the follow view (-1) the search starts
		// at 0.
		for(int i=replayCameraIndex+1; i < replayCameras.Count; i++){
			ReplayCamera rc=replayCameras[i];
			Debug.Log(rc.ReplayCameraName);
			float Distance = Vector3.Distance(rc.transform.position, 
					replayFrames[replayIndex].ObjectFrames[ActiveAircraft.gameObject].Position);
			Debug.Log(Distance);
			if(rc!=null){
				// A camera qualifies within 6000 units of the aircraft's recorded position, or
				// always if AlwaysInclude.
				if(Distance<6000F || rc.AlwaysInclude){
					Ray Raggio=new Ray(rc.transform.position, 
						rc.transform.position-replayFrames[replayIndex].ObjectFrames[ActiveAircraft.gameObject].Position);
					RaycastHit t;
					// Within 100 units the raycast is skipped; otherwise the camera is taken only
					// if a ray from it, along its position minus the aircraft's, hits nothing in
					// mask within Distance.
					if(Distance<100F || !Physics.Raycast(Raggio, out t, Distance, mask)){
						SetReplayCamera(i);
						c=true;
						break;
					}
				}
			}
		}
		
		// No qualifying camera after the current one falls back to the follow view.
		if(!c) SetReplayCamera(-1);
		
	}
	
	public override void ResetCameraCinema(){		
		if(ActiveReplayCamera as ReplayCameraDynamic != null) {
			((ReplayCameraDynamic)ActiveReplayCamera).Reset();
		}
		
	}
	
}
