/*
 * When a Car-tagged collider enters, waits four seconds, then makes each bridge piece dynamic,
 * flags it through BridgeShow, and destroys the pieces and this trigger two seconds later.
 */
using UnityEngine;
using System.Collections;

public class DropAllBridgePieces : MonoBehaviour {
	public GameObject[] DropBridgePiecress;

	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Car")
		{
			StartCoroutine(DropBridgePieces());
		}
	}
	IEnumerator DropBridgePieces()
	{
		yield return new WaitForSeconds(4);
		for(int i = 0 ; i < DropBridgePiecress.Length ; i ++)
		{
			// Skips slots that are unassigned or whose piece was already destroyed.
			if(DropBridgePiecress[i] != null)
			{
				DropBridgePiecress[i].GetComponent<Rigidbody2D>().isKinematic = false;
				DropBridgePiecress[i].GetComponent<BridgeShow>().IsBeCantSee = true;
				Destroy(DropBridgePiecress[i], 2);
			}
		}
		Destroy(this.gameObject , 2);
	}
}
