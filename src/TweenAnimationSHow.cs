/*
 * Hides its sprite CountTimer seconds after it is enabled. It then resets CountTimer to 0.5, so a
 * larger inspector value applies only to the first showing.
 */
using UnityEngine;

public class TweenAnimationSHow : MonoBehaviour {

	float timer;
	public float CountTimer=0.5f;
	SpriteRenderer Render;
	void Start () {
		Render = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Render.enabled) {
			timer+=Time.deltaTime;
			if (timer>=CountTimer){
				timer=0;
				Render.enabled=false;
				CountTimer=0.5f;
			}

				}
	}
}
