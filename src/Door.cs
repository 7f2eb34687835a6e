/*
 * The first matching tagged collider whose name lacks "Bullet" starts the door Animator and plays
 * the opening sound; IsTough then ignores further hits.
 */
using UnityEngine;


public class Door : MonoBehaviour {
	private bool IsTough;
	void OnTriggerEnter2D (Collider2D other) {
		if(IsTough)return;
		if(other.tag == "Car" || other.tag == "Ground" || other.tag =="Saw" || other.tag == "Tool"
		   ||other.tag =="Wheel" ||other.tag == "C1")
		{
			if(!other.name.Contains("Bullet"))
			{
				IsTough = true;
				GetComponent<Animator>().enabled = true;
				App.MgrAudio.Play("door_open",false,1,1f);
			}
		}

	}
}
