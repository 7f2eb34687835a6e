/*
 * A coroutine polls every 0.05 s. When the cart is outside the Left/Right span, DropIceCream is
 * set and animation is on, it waits 0.5 s, then spawns one ice cream at IceCreamTrS and clears the
 * flag. Trigger exit sets the flag and trigger stay clears it.
 */
using UnityEngine;
using System.Collections;

public class IceCarAnimation : MonoBehaviour {
	public Transform 			Left;
	public Transform 			Right;
	public GameObject			IceCreamPrefab;
	public Transform	 		IceCreamTrS;
	private bool				DropIceCream;
	void Start () {
		Left = GameObject.Find("ESCAnmationLeft").transform;
		Right = GameObject.Find("ESCAnmationRight").transform;
		StartCoroutine(SpwanIceCream());

	}
	IEnumerator SpwanIceCream()
	{
		while (true) {
			if(transform.position.x < Left.position.x || transform.position.x > Right.position.x)
			{
				//触发的时候把冰淇淋扔掉
				if(DropIceCream && App.MgrData.IsAnimation)
				{
					yield return new WaitForSeconds(0.5f);
					// The flag is not checked again after the wait, so a trigger stay during those
					// 0.5 s does not cancel the drop. While the car is ringing the flag stays set,
					// and the drop is retried every 0.5 s.
					if(!CardFigerMove._instance.IsRing)
					{
						Instantiate(IceCreamPrefab , IceCreamTrS.position , IceCreamTrS.rotation);
						DropIceCream = false;
					}

				}
				else
				{
					yield return new WaitForSeconds(0.05f);
				}
			}
			else
			{
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		DropIceCream = true;
	}
	void OnTriggerStay2D(Collider2D other)
	{
		DropIceCream = false;
	}
}
