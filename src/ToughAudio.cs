/*
 * On Start, adds a handler to each RollGameObjects entry's Collider2DEvent collision-enter that
 * plays car_falldown_hit on every hit.
 */
using UnityEngine;

public class ToughAudio : MonoBehaviour {

	public GameObject[] RollGameObjects;
	void Start () {
		foreach(GameObject roll in RollGameObjects)
		{
			Collider2DEvent.Get(roll).Event_ColliderEnter2D 
			+= delegate(GameObject go , Collision2D other){
				App.MgrAudio.MultPlay("car_falldown_hit" , 1 , 1f);
			};
		}
	}
}
