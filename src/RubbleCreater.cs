/*
 * On Start, spawns a random number of copies of bits at this transform and gives each a random
 * velocity in local space, converted to world space.
 */
using UnityEngine;

public class RubbleCreater : MonoBehaviour 
{
	public Rigidbody bits;
	public bool useUp = false;
	
	public float vel = 3.0f;
	public float up = 3.0f;
	public int amount = 15;
	public int amountRandom = 5;
	
	private void Start()
	{
		CreateObject();
	}
	
	public void CreateObject()
	{
		int a;
		if (QualitySettings.GetQualityLevel() >= 3)
		{
         	// The integer Random.Range excludes its maximum, so amount 15 with amountRandom 5
         	// gives 10 to 19 pieces.
         	a = amount + Random.Range(-amountRandom,amountRandom);
		}
		else
		{
	      	// Quality levels below 3 get 2 to 5 pieces.
	      	a = 4 + Random.Range(-2,2);
		}
		
		// create random rubels
		for (int i = 0; i < a; i++)
		{
			Rigidbody tmpBits = (Rigidbody)Instantiate(bits, transform.position, transform.rotation);
			
			// set random velocity
			float x = Random.Range(-vel,vel);
			float z = Random.Range(-vel,vel);
			
			if (useUp)
			{
			// With useUp, the vertical speed is always upward, between up/2 and up. Otherwise it
			// ranges from -up to up.
			tmpBits.rigidbody.velocity = transform.TransformDirection(x,Random.Range(up / 2,up),z);	
			} else {
			tmpBits.rigidbody.velocity = transform.TransformDirection(x,Random.Range(-up,up),z);	
			}
		}
	}
}
