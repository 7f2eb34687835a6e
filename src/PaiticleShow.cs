/*
 * Applies the configured sorting order to the particle renderer on Start. PartialListener sets
 * smoke emission and size from the first car body's velocity, then bends each live particle's
 * velocity by its age.
 */
using UnityEngine;

public class PaiticleShow : MonoBehaviour {
	private ParticleSystem 		_Smoke;
	public 	int  				sortingOrder;

	void Start () {
		_Smoke = GetComponent<ParticleSystem>();
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}

	void PartialListener()
	{
		Vector2 velocity = CardFigerMove._instance.CarBodyRigibody[0].velocity;
		_Smoke.transform.rotation = new Quaternion(0 , -0.7071068f , 0 , 0.7071068f);
		// Near-still turns the smoke off. Forward x between 0.1 and 5 with a touch down emits 20.
		// Anything else emits 5: x = 3 with no touch, or x = -3.
		if(Mathf.Abs(velocity.x) < 0.1f)
		{
			_Smoke.emissionRate = 0;
			_Smoke.startSize = 0;

		}
		else if (velocity.x > 0.1f && velocity.x < 5 && FingerGestures.Touches.Count > 0)
		{
			_Smoke.emissionRate = 20;
			_Smoke.startSize = 0.5f;
		}
		else
		{
			_Smoke.emissionRate = 5;
			_Smoke.startSize = 0.5f;
		}
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[_Smoke.particleCount];
		int length = _Smoke.GetParticles(particles);
		for (int i = 0; i < length; i++)
		{
			// Age is startLifetime minus lifetime. With car velocity (10, 2), a particle 0.5 s old
			// gets y = -1 and z = 0.3 + 10 × 0.3 × 0.5 = 1.8; x is kept.
			particles[i].velocity = new Vector3(particles[i].velocity.x , 
			                                    -velocity.y * (particles[i].startLifetime - particles[i].lifetime)  ,
			                                   0.3f + velocity.x * 0.3f * (particles[i].startLifetime - particles[i].lifetime) );
		}
		_Smoke.SetParticles(particles , length);
	}
}
