/*
 * Awake turns off collisions between layers 14 and 8 globally. Start detaches the car, sends it
 * left at Speed and destroys it after 5 seconds.
 */
using UnityEngine;

public class PatientCar : MonoBehaviour {
	public 	float Speed;
	void Awake()
	{
		Physics2D.IgnoreLayerCollision(14,8);
	}

	void Start () {
		Destroy(this.gameObject , 5);
		OnCarBorth();
	}
	void OnCarBorth()
	{
		this.transform.parent = null;
		GetComponent<Rigidbody2D>().velocity = new Vector2(-Speed , 0);
	}
}
