/*
 * Shows detailed height imagery under a zoomed-in map. The world is a grid of 64 columns by 42
 * rows of 256×256 tiles, loaded from Resources as text assets, and the World texture holds a 4×4
 * block of them. isMapMoving turns the map's position into a grid cell and, once the map is still
 * and the camera zoomed in, starts LoadDetail. LoadDetail shifts existing pixels when the new cell
 * is one step from the textured one and loads only the missing row or column, otherwise all 16
 * tiles. Each request stamps loadRequestReference, and a running load stops as soon as the stamp
 * changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MapDetail : MonoBehaviour {

	/// <summary>
	/// Time of the latest cell change; each LoadDetail keeps a copy and stops once they differ, so
	/// only the newest request is applied.
	/// </summary>
	private float loadRequestReference;		

	int quadro_x=6;
	int quadro_y=6;
	
	int old_quadroX=-100;
	int old_quadroY=-100;

	/// <summary>
	/// Cell currently shown in World; -100 means none or a load in progress.
	/// </summary>
	int textured_QuadroX=-100;
	int textured_QuadroY=-100;

	Texture2D World;
	
	Vector3 currentMapDelta;
	Vector3 newDetailMapDelta;
	
	Dictionary<string, TextAsset> assetCache=new Dictionary<string, TextAsset>();

	public TextAsset emptyElevationMap;

	public Camera cameraRef;
	public MapMove mapMove;
	public Transform map;

	void Start () {
		World=new Texture2D(1024, 1024, TextureFormat.RGB24, false);
		
		renderer.material.SetTexture("_MainTex", World);
		renderer.enabled=false;
		
		loadRequestReference=0;
	}
		
	public void isMapMoving(bool isMoving){
		Vector3 local=map.localPosition - new Vector3(0.125F, 0,0);

		// Each cell spans 1/16 unit; tmpx is wrapped into 0..4 units, giving 64 columns. Example:
		// map x 0 gives local x -0.125, tmpx 1.875, 30 steps, and column 64-30-4 = 30.
		float tmpx=local.x+2F;
		if(tmpx<0) tmpx+=4F;
		
		quadro_x=(64-(int)(tmpx/(1F/16F))-4)%64;
		if(quadro_x<0) quadro_x+=64;
		
		// Map y 0 gives (0+1.3125)/(1/16) = 21 and row 41-21-1 = 19; with column 30 that makes
		// delta below zero in x and y.
		quadro_y=41-(int)((local.y+1.3125F)/(1F/16F))-1;
		if(quadro_y<0) quadro_y+=42;
		
		if(quadro_x!=old_quadroX || quadro_y!=old_quadroY){
			// A new stamp cancels any running load even when no new one starts.
			loadRequestReference=Time.time;
			
			if(!isMoving && cameraRef.orthographicSize<0.1F){
				Vector3 delta=new Vector3((quadro_x-30)*1F/64F, (quadro_y-19)*1F/42F, -0.01F);
				
				// Past either horizontal edge the quad is shifted one unit to follow the wrapped
				// map.
				if(map.localPosition.x >1.9375F){
					delta-=Vector3.right*1F;
				}
				
				if(map.localPosition.x <-2.0625F){
					delta+=Vector3.right*1F;
				}
				
				newDetailMapDelta=delta;

				// Updated only when a load starts, so a cell reached while moving still loads when
				// the map stops.
				old_quadroX=quadro_x;
				old_quadroY=quadro_y;

				StartCoroutine(LoadDetail());
			} else {
				if(cameraRef.orthographicSize>=0.1F){
					renderer.enabled=false;
				}
			}
		}
	}

	IEnumerator LoadDetail() {
		float reference=loadRequestReference;
		
		int request_quadroX=quadro_x;
		int request_quadroY=quadro_y;
		
		if(request_quadroX==textured_QuadroX && (request_quadroY==textured_QuadroY+1 || request_quadroY==textured_QuadroY-1)){
			int y=0;
			if(request_quadroY==textured_QuadroY+1){
				// Moving one row up keeps the upper 768 pixel rows, moves them down and loads
				// block row 3; the other branch shifts up and loads row 0.
				World.SetPixels(0, 0, 1024,  768, World.GetPixels(0, 256, 1024, 768));
				y=3;
			}else{
				World.SetPixels(0, 256, 1024,  768, World.GetPixels(0, 0, 1024, 768));
				y=0;
			}
			
			// Marked as none during the rebuild so an interrupted load is never used as the base
			// for a later shift.
			textured_QuadroX=textured_QuadroY=-100;
			
			int ty=LerpQuadroY(request_quadroY+y);
			for(int x=0; x<4; x++){
				// One frame per tile spreads the decoding cost.
				yield return null;
				if(reference != loadRequestReference) break;
				
				int tx=LerpQuadroX(request_quadroX+x);
								
				string key=string.Format("world/heights/heightdata_{0:00}_{1:00}", tx, ty);
				TextAsset asset;
				if(assetCache.ContainsKey(key)){
					asset=assetCache[key];
				}else{
					ResourceRequest requestAsset=Resources.LoadAsync(key, typeof(TextAsset));
					yield return requestAsset;
					asset=requestAsset.asset as TextAsset;
					// A missing tile uses emptyElevationMap and is cached, so it is not requested
					// again.
					if(asset==null) asset=emptyElevationMap;
					if(!assetCache.ContainsKey(key)) assetCache.Add(key, asset);
				}
				
				if(reference != loadRequestReference) break;
				WritePixel(asset, x,y);
				
			}
			
		}else if(request_quadroY==textured_QuadroY && (request_quadroX==textured_QuadroX+1 || request_quadroX==textured_QuadroX-1)){
			int x=0;
			if(request_quadroX==textured_QuadroX+1){
				World.SetPixels(0, 0, 768, 1024,  World.GetPixels(256, 0, 768, 1024));
				x=3;
			}else{
				World.SetPixels(256, 0, 768, 1024, World.GetPixels(0, 0, 768, 1024));
				x=0;
			}
			
			textured_QuadroX=textured_QuadroY=-100;
			
			int tx=LerpQuadroX(request_quadroX+x);
			for(int y=0; y<4; y++){
				yield return null;
				if(reference != loadRequestReference) break;
				
				int ty=LerpQuadroY(request_quadroY+y);							
				
				string key=string.Format("world/heights/heightdata_{0:00}_{1:00}", tx, ty);
				TextAsset asset;
				if(assetCache.ContainsKey(key)){
					asset=assetCache[key];
				}else{
					ResourceRequest requestAsset=Resources.LoadAsync(key, typeof(TextAsset));
					yield return requestAsset;
					asset=requestAsset.asset as TextAsset;
					if(asset==null) asset=emptyElevationMap;
					if(!assetCache.ContainsKey(key)) assetCache.Add(key, asset);
				}
				
				if(reference != loadRequestReference) break;
				WritePixel(asset, x,y);
								
			}
			
		}else{
			textured_QuadroX=textured_QuadroY=-100;
			
			// Request tutto
			for(int x=0; x<4; x++){
				int tx=LerpQuadroX(request_quadroX+x);
				
				if(reference != loadRequestReference) break;
				
				for(int y=0; y<4; y++){
					yield return null;
					if(reference != loadRequestReference) break;
					
					int ty=LerpQuadroY(request_quadroY+y);
					
					string key=string.Format("world/heights/heightdata_{0:00}_{1:00}", tx, ty);
					
					TextAsset asset;
					if(assetCache.ContainsKey(key)){
						asset=assetCache[key];
					}else{
						ResourceRequest requestAsset=Resources.LoadAsync(key, typeof(TextAsset));
						yield return requestAsset;
						asset=requestAsset.asset as TextAsset;
						if(asset==null) asset=emptyElevationMap;
						if(!assetCache.ContainsKey(key)) assetCache.Add(key,asset);
					}
					
					if(reference != loadRequestReference) break;
					WritePixel(asset, x, y);
					
				}
			}
		}
		
		// Keeps at most 12 cached assets by removing the last enumerated entry.
		while(assetCache.Count>12){
			assetCache.Remove(assetCache.ElementAt(assetCache.Count-1).Key);
		}
		
		yield return null;
		
		// Only the newest request uploads the texture, records its cell and moves the quad into
		// place.
		if(reference == loadRequestReference){
			textured_QuadroX=quadro_x;
			textured_QuadroY=quadro_y;
			
			World.Apply();
			
			if(cameraRef.orthographicSize<0.1F){
				renderer.enabled=true;	
			}			
			currentMapDelta=newDetailMapDelta;
			transform.localPosition=currentMapDelta;
			
			yield return null;
		}
	}
	
	
	int LerpQuadroX(int tx){
		// Wraps by one period only, e.g. -1 → 63 and 64 → 0; inputs are at most a cell plus 3.
		if(tx<0) tx=tx+64;
		if(tx>63) tx=tx-64;
		return tx;
	}

	int LerpQuadroY(int ty){
		if(ty<0) ty=ty+42;
		if(ty>41) ty=ty-42;
		return ty;
	}
	
	/// <summary>
	/// Decodes the asset's bytes as an image and copies it into block (blockX, blockY), e.g. (2, 1)
	/// fills pixels 512–767 across and 256–511 up; the temporary texture is then destroyed.
	/// </summary>
	void WritePixel(TextAsset asset, int blockX, int blockY){
		Texture2D texture=new Texture2D(256,256,TextureFormat.RGB24, false);		
		texture.LoadImage(asset.bytes);
		
		World.SetPixels(256*blockX, 256*blockY, 256, 256, texture.GetPixels());
		Destroy(texture);
	}
	
}
