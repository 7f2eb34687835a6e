/*
 * Plays hit sounds for entering colliders, but only while this object is visible.
 */
using UnityEngine;

public class XieBianqiaoAudio : MonoBehaviour {
	bool Isplay;
	void OnTriggerEnter2D(Collider2D other){
		if (Isplay) {
						// A Car entering plays both sounds, since only StartCollider skips
						// rotate_down.
						if (other.tag == "Car" 
					|| other.tag == "Saw"
					|| other.tag == "Tool"
					|| other.tag == "C1") {
								App.MgrAudio.Play ("cartoon_hit");
						}
						if (other.tag != "StartCollider") {
								App.MgrAudio.Play ("rotate_down");
						}
				
		}

	}
	void OnBecameVisible(){
		Isplay = true;
	}
	void OnBecameInvisible(){
		Isplay = false;
	}
}
