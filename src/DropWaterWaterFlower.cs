/*
 * Plays the child particle system while a Car-tagged collider stays in this trigger and stops it
 * when the car leaves; the state checks avoid restarting a system that is already running.
 */
using UnityEngine;

public class DropWaterWaterFlower : MonoBehaviour {

    private ParticleSystem _waterPt;
	// Use this for initialization
	void Start () {
        _waterPt = GetComponentInChildren<ParticleSystem>();
	}
	

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag=="Car" && _waterPt.isStopped)
        {
            _waterPt.Play();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Car" && _waterPt.isPlaying)
        {
            _waterPt.Stop();
        }
    }
}
