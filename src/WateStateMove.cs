/*
 * A water-current trigger that pushes the car and tips its body with torque. Start reads the car's
 * rigidbodies from CardFigerMove and tunes ForceNumber and Speed by body count and car type. While
 * a Car-tagged collider stays, OnTriggerStay2D follows CardFigerMove.watermovestate. It sets the
 * move flags, pushes every body, and disables SingleaBodyCarAngleController while the water drives
 * the tilt. Leaving the trigger turns the controller back on.
 */
using UnityEngine;

public class WateStateMove : MonoBehaviour {

	public static WateStateMove _instance;
	public float ForceNumber=150;
	public float Speed=6;
	int Length;
	Rigidbody2D[] CarRigiBodys;
	Rigidbody2D CarBody;
	void Awake(){
		_instance = this;
	}
	void Start () {
		// Length caches the body count used by both push loops.
		CarRigiBodys = CardFigerMove._instance.CarBodyRigibody;
		Length = CarRigiBodys.Length;
		// A single body lowers torque to 60; several bodies halve the push instead, for example
		// from 6 to 3 per body.
		if (CarRigiBodys.Length <= 1) {
						ForceNumber = 60;
				} else {
				Speed/=2;
		}
		CarBody = CardFigerMove._instance.GetComponent<Rigidbody2D> ();
		// Checked last, so StoneCar and WoodCar always get 100 and 10 whatever the body count.
		if (CarBody.transform.parent.name.Contains ("StoneCar") || CarBody.transform.parent.name.Contains ("WoodCar")) {
						ForceNumber = 100;
						Speed = 10;
				} 

	}
	void OnTriggerStay2D (Collider2D other){
		if (other.tag == "Car") {
						switch (CardFigerMove._instance.watermovestate) {
						case WaterMoveState.RightMove:
								CardFigerMove._instance.Left=false;
							for (int i=0; i<Length; i++) {
								// Applied on every stay frame to each body, so the push lasts as
								// long as the car is in the water.
								CarRigiBodys [i].AddForce (new Vector2 (Speed, 0), ForceMode2D.Force);
							}
							
							CardFigerMove._instance.NOwCarMoveState=CarMoveState.RightMove;
							

								// CarBodyAngle gives the tilt in -180..180; at 20 degrees or
								// less, while moving with the current, torque grows with speed:
								// under 2 gives 50, under 4 gives 100, else 150 when ForceNumber
								// is 150.
								if(CarBodyAngle ()<=20){
									if (CarBody.velocity.x >= 0) {
											CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = false;
											if (CarBody.velocity.x < 2) {
					
													CarBody.AddTorque (ForceNumber / 3);
											} else if (CarBody.velocity.x < 4) {
													CarBody.AddTorque (ForceNumber / 3 * 2);
											} else {
													CarBody.AddTorque (ForceNumber);
											}
							
										} else {
											CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = true;
											CarBody.AddTorque (-ForceNumber / 3);
										}
									}else{
								CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = true;
								CarBody.AddTorque (-ForceNumber / 3);
							}


								
								break;
						case WaterMoveState.LeftMove:
							CardFigerMove._instance.Right=false;
							for (int i=0; i<Length; i++) {
								CarRigiBodys [i].AddForce (new Vector2 (-Speed, 0), ForceMode2D.Force);
							}
						
							CardFigerMove._instance.NOwCarMoveState=CarMoveState.LeftMove;
							// Mirrors the right case. A tilt from -20 to 0 while moving left gets
							// torque of -ForceNumber/3, then two thirds, then full as velocity
							// passes -2 and -4. A tilt above 0 gets full negative torque. Below
							// -20, the angle controller returns and gets +ForceNumber/3.
							if (CarBodyAngle () >= -20 && CarBodyAngle () <= 0) {
								if (CarBody.velocity.x <= 0) {
										CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = false;
										if (CarBody.velocity.x > -2) {
						
												CarBody.AddTorque (-(ForceNumber / 3));
										} else if (CarBody.velocity.x > -4) {
												CarBody.AddTorque (-(ForceNumber / 3 * 2));
										} else {
												CarBody.AddTorque (-ForceNumber);
										}
				
									} else {
										CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = true;
										CarBody.AddTorque (ForceNumber / 3);
									}
								}else if (CarBodyAngle () > 0) {
									CarBody.AddTorque (-ForceNumber);
									
								} else {
									CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = true;
									CarBody.AddTorque (ForceNumber / 3);
								}
								break;
						// With no current, the car's own angle controller is left in charge.
						case WaterMoveState.Idel:
							CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = true;
							break;
						default:
								break;
						}
				} 
	}
	
	void OnTriggerExit2D(Collider2D other){
		// Runs for any collider leaving, whatever its tag.
		CardFigerMove._instance.gameObject.GetComponent<SingleaBodyCarAngleController> ().enabled = true;
	}
	float CarBodyAngle(){
		// localEulerAngles gives 0..360, which is folded to -180..180; for example, 350 becomes
		// -10.
		float Angle = CarBody.transform.localEulerAngles.z;
				if (Angle > 180) {
						Angle-= 360;
				}
		return Angle;
		}
		
		void TwoBodyCarWaterMove(){
			// Pushes the car body upward with ForceNumber.
			CarBody.AddForce (Vector2.up*ForceNumber,ForceMode2D.Force);
	}
}
