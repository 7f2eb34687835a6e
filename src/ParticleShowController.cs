/*
 * Every frame, reads IsControl, CarSpeed and Maxspeed from the CardFigerMove on the parent and
 * tunes this trail smoke to match.
 */
using UnityEngine;

public class ParticleShowController : MonoBehaviour {
	private ParticleSystem 		SmokeParticle;
	private CardFigerMove 		CarBodyFingerMove;
	void Start () {
		SmokeParticle = GetComponent<ParticleSystem>();
		CarBodyFingerMove = transform.parent.GetComponent<CardFigerMove>();
	}
	// Update is called once per frame
	void Update () {
		SmokeControl();
	}
	//轨迹的粒子控制开启控制方式
	void SmokeControl()
	{
		if(CarBodyFingerMove.IsControl)
		{
			// With Maxspeed 10, |speed| ≥ 8 sets rate 15, lifetime 0.3 and size 2. Between 2 and 8
			// only the rate changes, to 20. At |speed| ≤ 2 nothing changes, so the last settings
			// stay.
			if(Mathf.Abs(CarBodyFingerMove.CarSpeed) >= CarBodyFingerMove.Maxspeed - 2)
			{
				SmokeParticle.emissionRate = 15;
				SmokeParticle.startLifetime = 0.3f;
				SmokeParticle.startSize = 2;
			}
			else if(Mathf.Abs(CarBodyFingerMove.CarSpeed) > 2 && Mathf.Abs(CarBodyFingerMove.CarSpeed) < CarBodyFingerMove.Maxspeed - 2)
			{
				SmokeParticle.emissionRate = 20;
			}
		}
		else
		{
			// Without control the smoke drops to a low idle rate and a longer, smaller puff.
			SmokeParticle.emissionRate = 2;
			SmokeParticle.startLifetime = 0.5f;
			SmokeParticle.startSize = 1.5F;
			
		}
	}
}
