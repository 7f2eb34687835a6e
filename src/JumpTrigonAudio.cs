/*
 * Plays a hit sound each time a Wheel-tagged collider enters this trigger.
 */
using UnityEngine;

public class JumpTrigonAudio : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
        if (other.tag=="Wheel")
        {
            App.MgrAudio.Play("cartoon_hit_2", 1f);
        }
    }
}
