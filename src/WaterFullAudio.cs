/*
 * Starts a looping waterfall sound at 0.6 volume and stops it at once. The sound then plays only
 * while this renderer is visible to a camera.
 */
using UnityEngine;

public class WaterFullAudio : MonoBehaviour {
	AudioSource audio;
	// Use this for initialization
	void Start () {
		audio=App.MgrAudio.Play("water_fall_loop",true,0.6f);
		audio.Stop ();
	}
	void OnBecameVisible(){
		audio.Play ();
	}
	void OnBecameInvisible(){
		audio.Stop ();
	}
}
