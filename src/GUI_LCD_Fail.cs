using UnityEngine;

public class GUI_LCD_Fail : MonoBehaviour {

	public float moveTextureVelocity = 0.4f;
	
	UITexture texture;
	
	float factor = 0;
	
	// Use this for initialization
	void Awake () {
		texture = GetComponent<UITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		
		factor = (factor + moveTextureVelocity * Time.deltaTime)%100;
		
		texture.uvRect = new Rect(Random.Range(-0.1f,0.1f), 0+factor+Random.Range(-0.1f,0.1f), 15+Random.Range(-2f,2f), 15+Random.Range(-2f,2f));
	}
}
