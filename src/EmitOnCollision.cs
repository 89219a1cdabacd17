/*
 * On every contact it damps the rigidbody, may add random spin, plays an attached effect and
 * explosion sound above speed 60, and puffs dust at each contact point.
 */
using UnityEngine;

public class EmitOnCollision : MonoBehaviour {

	private ParticleSystem terrianParticle;
	
	void Awake()
	{
		terrianParticle = transform.Find("emitter").particleSystem;
	}

	/// <summary>
	/// Forwards to Enter so damping and dust repeat every physics step while touching.
	/// </summary>
	void OnCollisionStay (Collision collision) {
		OnCollisionEnter(collision);	
	}

	void OnCollisionEnter (Collision collision) {

		float newVelocity;
		newVelocity = collision.relativeVelocity.magnitude;
		
		if(rigidbody)
		{
		rigidbody.velocity = rigidbody.velocity*0.995f;
		
		if(QualitySet.GlobalLevel > 2)
		rigidbody.AddTorque(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))*rigidbody.velocity.magnitude*0.01f, ForceMode.VelocityChange);
		}
		
		if(newVelocity > 60f && particleSystem)
		{
			particleSystem.Play();
			
			if(Level.ActiveLevel.ActiveAircraft.goAudioExplosion.audio.isPlaying == false)
			Level.ActiveLevel.ActiveAircraft.goAudioExplosion.audio.Play();
		
		}
		
		if(QualitySet.particleLevel > 0)
		{
		 foreach(ContactPoint item in collision.contacts)
		 {
			 
			 
			 terrianParticle.transform.position = item.point;
			 
		 
		 	// Size scales with impact speed, e.g. 10 gives 11.5 live or 2.5 in replay, capped at
		 	// 20 before the particle-level multiplier.
		 	terrianParticle.startSize = Mathf.Clamp(newVelocity*(Master.Replay ? 0.25f : 1.15f), 0f, 20f)*QualitySet.particleLevel;
			terrianParticle.Emit(1);
		 }
		}
	}
}
