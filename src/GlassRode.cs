/*
 * Hooks trigger events on two child objects through Collider2DEvent. When a Car-tagged collider
 * enters either one, that side's particle system starts and a wind sound plays.
 */
using UnityEngine;

public class GlassRode : MonoBehaviour {

    public ParticleSystem LeftPt;
    public ParticleSystem RightPt;

    public GameObject LeftTr;
    public GameObject RightTr;
    // Use this for initialization
    void Start()
    {
        Collider2DEvent.Get(LeftTr).Event_TriggerEnter2D +=
            delegate(GameObject go, Collider2D other)
            {
                // Nothing here stops the effect, so the sound plays again only after this side's
                // particle system is stopped.
                if (other.tag=="Car" && LeftPt.isStopped)
                    {
                        LeftPt.Play(); 
                        App.MgrAudio.MultPlay("strong_wind", 1f, 1f);
                    }
            };

        Collider2DEvent.Get(RightTr).Event_TriggerEnter2D +=
           delegate(GameObject go, Collider2D other)
           {
                if (other.tag == "Car" && RightPt.isStopped)
                {
                    RightPt.Play(); 
                    App.MgrAudio.MultPlay("strong_wind", 1f, 1f);
                }
           };
    }
}
