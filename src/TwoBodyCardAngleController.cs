/*
 * In FixedUpdate, while both wheels are airborne, control is enabled and the car is not ringing,
 * eases the front body and CarBhBody back toward level. Each body is corrected only beyond ±15°,
 * by −angle × fixedDeltaTime × 0.7 per step.
 */
using UnityEngine;

public class TwoBodyCardAngleController : MonoBehaviour {
	public GameObject CarBhBody;
	
	void FixedUpdate () {
		if(!BeWheelStayGround._instance.StayGround && !BhWheelStayGround._instance.StayGround
		   && CardFigerMove._instance.enabled && CardFigerMove._instance.NowCardSate != CarState.Ring)
		{
			TwoCarBodyCheckRot();
		}
	}
	void OneCarBodyCheckRot()
	{
		float Angle = transform.localEulerAngles.z;
		if (Angle > 180) Angle -= 360;
		if(Angle > 15 || Angle < -15)
		{
			transform.Rotate(0,0, -Angle * Time.fixedDeltaTime * 0.7f,Space.Self);
		}
	}
	void TwoCarBodyCheckRot()
	{
		float Angle = transform.localEulerAngles.z;
		float Angle2 = CarBhBody.transform.localEulerAngles.z;
		// Normalizes both angles to −180..180 before testing the band.
		if (Angle > 180) Angle -= 360;
		if (Angle2 > 180) Angle2 -= 360;

		// At 30° with a fixedDeltaTime of 0.02, this step turns the front body by −0.42°.
		if(Angle > 15 || Angle < -15)
		{
			transform.Rotate(0, 0, -Angle * Time.fixedDeltaTime * 0.7f,Space.Self);
		}
		if(Angle2 > 15 || Angle2 < -15)
		{
			// The rear body turns around the front body's position by its own angle, only when its
			// own tilt is over 15°.
			CarBhBody.transform.RotateAround(transform.position , Vector3.forward , -Angle2 * Time.fixedDeltaTime * 0.7f);
		}
	}
}
