/*
 * Each frame the particle moves toward GameMaster's PowerParticlePoint; on arrival it triggers the
 * power-gain animation and destroys itself.
 */
using UnityEngine;

public class PowerGainParticle : MonoBehaviour 
{
	internal Vector3 ItemPosition;
	Transform ParticleTransform;
	Transform PowerParticlePoint;
	public float Speed = 1.8f;

	void Awake()
	{
		ParticleTransform = transform;
		PowerParticlePoint = GameMaster.Instance.PowerParticlePoint;
	}
	void Update () 
	{
		MovetoTarget ();	
	}

	void MovetoTarget()
	{
		float Distance = Vector3.Distance (ParticleTransform.position, PowerParticlePoint.position);
		
		// if EndPoint not reached
		if (Distance > 0.02f) 
		{
			ParticleTransform.position = Vector3.MoveTowards (ParticleTransform.position, PowerParticlePoint.position, Time.deltaTime * Speed);
			// Speed rises by 0.1 each frame, not per second, so from 1.8 it reaches 2.8 after ten
			// frames.
			Speed += 0.1f;
		} 
		else // Destory
		{
			// Animate power bar
			GameMaster.Instance.AnimManager.AnimatePowerGain();
			
			Destroy(gameObject);
		}
	}
}
