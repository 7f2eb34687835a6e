/*
 * While both wheels are off the ground, control is enabled and the car is not in Ring state,
 * pushes the single body back toward level with torque.
 */
using UnityEngine;

public class SingleaBodyCarAngleController : MonoBehaviour {
	private Rigidbody2D myRigiBody;
	void Start () {
		myRigiBody = GetComponent<Rigidbody2D>();
	}

	void FixedUpdate () {
		if(CardFigerMove._instance.NowCardSate == CarState.Ring)return;
		if(!BeWheelStayGround._instance.StayGround && !BhWheelStayGround._instance.StayGround
		   && CardFigerMove._instance.enabled)
		{
			OneCarBodyCheckRot();
		}
	}
	
	void OneCarBodyCheckRot()
	{
		float Angle = transform.localEulerAngles.z;
		// Maps 0–360 to −180..180; for example, 350 becomes −10.
		if (Angle > 180) Angle -= 360;
		// Beyond ±45° the torque is −10 × angle (60° gives −600). Between ±25° and ±45° it is −5 ×
		// angle. Within ±25° no torque is applied.
		if(Angle > 45 || Angle < -45)
		{
			myRigiBody.AddTorque(-Angle * 10);
		}
		else if(Angle > 25|| Angle < -25)
		{
			myRigiBody.AddTorque(-Angle * 5);
		}
	}
}
