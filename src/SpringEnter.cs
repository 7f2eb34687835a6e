/*
 * Sets a spring joint's stiffness when the car body touches a spring board. NormalSpring checks on
 * every stay frame, while RoomSpring checks once on entry. A car moving within MinSpeed..MaxSpeed
 * sets the frequency to 0.5 and sets IsUp. Other cases set 3 or 4, and IsupBecamen restores 6
 * after 1 s.
 */
using UnityEngine;
using System.Collections;

public enum SpringType
{
	NormalSpring,
	RoomSpring,
}

public class SpringEnter : MonoBehaviour {
	public SpringType springType;
	public GameObject SpringBoardDown;
	public float MaxSpeed=12;
	public float MinSpeed=5;
	public bool IsUp;
	public bool Upd;
	private SpringJoint2D SpringJiont;
	// Use this for initialization
	void Start () {
	SpringJiont=SpringBoardDown.GetComponent<SpringJoint2D> ();
	
	}
	
	void OnTriggerStay2D ( Collider2D other){
		switch (springType) {
		case SpringType.NormalSpring:
			NormalSpring(other);
			break;
		default:
			break;
		}
	}
	void  OnTriggerEnter2D(Collider2D other){
		switch (springType) {
		case SpringType.RoomSpring:
			RoomSpring(other);
			break;
		default:
			break;
		}
	}
	void NormalSpring(Collider2D other){
		if (other.name == "CarBody" && !IsUp) {
			if(BeWheelStayGround._instance.StayGround&&BhWheelStayGround._instance.StayGround){
				// Uses absolute speed, so either direction counts; with the defaults, 8 launches
				// while 13 or 3 do nothing.
				if(Mathf.Abs (other.GetComponent<Rigidbody2D>().velocity.x)>=MinSpeed){
					if(Mathf.Abs (other.GetComponent<Rigidbody2D>().velocity.x)<=MaxSpeed){
						IsUp=true;
										SpringJiont.frequency=0.5f;
										// Restores left by airborne steps would cut this launch short.
										StopCoroutine("IsupBecamen");
										StartCoroutine("IsupBecamen");
									}
								}
							}
							else{
								// Reached when either wheel is off the ground.
								SpringJiont.frequency=3;
								StartCoroutine("IsupBecamen");
							}
				}
		
	}
	void RoomSpring (Collider2D other){
		if (other.name == "CarBody" && !IsUp) {
						// Uses signed velocity, so only cars moving toward positive x launch; -8
						// gets frequency 4.
						if(other.GetComponent<Rigidbody2D>().velocity.x>= MinSpeed
							&& other.GetComponent<Rigidbody2D>().velocity.x<=MaxSpeed){
								IsUp=true;
								SpringJiont.frequency=0.5f;
								StartCoroutine(IsupBecamen());
						}
						else{
							SpringJiont.frequency=4;
							StartCoroutine(IsupBecamen());
						}
				}
	}
	IEnumerator IsupBecamen(){
		yield return new WaitForSeconds (1f);
		// Clearing IsUp lets the next contact launch again.
		if (IsUp) {
						IsUp = false;
				}
		SpringJiont.frequency = 6;
	}
}
