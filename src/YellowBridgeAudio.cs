/*
 * Plays the chain sound through MultPlay when a collider on layer 26 enters.
 */
using UnityEngine;

public class YellowBridgeAudio : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer==26) {

			App.MgrAudio.MultPlay("chain_3");
		}
	}
}
