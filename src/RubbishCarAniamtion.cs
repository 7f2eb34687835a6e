/*
 * Once per second, when the truck is outside the Left/Right span, drops a rubbish piece if the
 * hanging joint has swung past 25 degrees or a trigger exit set the flag.
 */
using UnityEngine;
using System.Collections;

public class RubbishCarAniamtion : MonoBehaviour {

	public Transform				Left;
	public Transform				Right;
	public HingeJoint2D 			RubbishHoverJoint2D;
	public GameObject				RubbishPrefab;
	public Transform				RubbishBorthPos;
	private bool					IsDropRubbish;
	void Start () {
		Left = GameObject.Find("ESCAnmationLeft").transform;
		Right = GameObject.Find("ESCAnmationRight").transform;
		StartCoroutine(DropRubbish());
	}
	IEnumerator DropRubbish()
	{
		while (true) {
			if(transform.position.x < Left.position.x || transform.position.x > Right.position.x)
			{
				if(RubbishHoverJoint2D.jointAngle > 25)
				{
					IsDropRubbish = true;
				}
				if(IsDropRubbish)
					DropingRubbish();
				// Cleared only on outside checks, so a flag set inside the span waits until the
				// truck is outside, and each outside check consumes it whether or not a drop
				// happened.
				IsDropRubbish = false;
			}
			yield return new WaitForSeconds(1f);

		}

	}
	void OnTriggerExit2D()
	{
		IsDropRubbish = true;
	}
	void OnTriggerStay2D()
	{
		IsDropRubbish = false;
	}
	void DropingRubbish()
	{
		if(!CardFigerMove._instance.IsRing && CardFigerMove._instance.enabled)
		{
			// Nothing spawns while the car is ringing or CardFigerMove is disabled. A spawned
			// piece gets a new Rigidbody2D moving left at 8 units per second.
			GameObject Rubbish = (GameObject)Instantiate(RubbishPrefab , RubbishBorthPos.position , RubbishBorthPos.rotation);
			Rigidbody2D RubbishRigibody = Rubbish.AddComponent<Rigidbody2D>();
			RubbishRigibody.velocity = new Vector2(-8 , 0);
		}
	
	}
}
