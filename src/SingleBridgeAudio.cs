/*
 * Sounds play only while the bridge is visible to a camera. Each contact with a car, saw, tool or
 * C1-tagged collider plays a hit sound. The first visible contact with anything plays the rotate
 * sound once.
 */
using UnityEngine;

public class SingleBridgeAudio : MonoBehaviour {

    bool Isplay = false;
    bool IsRotate = false;



    void OnCollisionEnter2D(Collision2D other)
    {
        if (Isplay)
        {
            if (other.collider.tag=="Car" || other.collider.tag == "Saw" || other.collider.tag == "Tool"||other.collider.tag=="C1")
            {
                App.MgrAudio.Play("cartoon_hit", false, 1,1);
            }
            if (!IsRotate)
            {
                App.MgrAudio.Play("rotate_down", false, 1, 1);
                IsRotate = true;
            }            
        }
    }

    void OnBecameVisible()
    {
        Isplay = true;
    }
    void OnBecameInvisible()
    {
        Isplay = false;
    }
}
