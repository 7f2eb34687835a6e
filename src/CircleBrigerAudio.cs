/*
 * Plays the wood rotation sound on collisions only while the renderer is visible. On becoming
 * invisible it stops the most recently returned AudioSource and blocks further plays.
 */
using UnityEngine;

public class CircleBrigerAudio : MonoBehaviour {

    private AudioSource audio;
    private bool Isplay;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (Isplay)
        {
            // Each collision overwrites the stored source, so only the latest one can be stopped
            // later.
            audio = App.MgrAudio.Play("wood_rotate",false,1,1);
        }
    }

    void OnBecameInvisible()
    {
        if (audio!=null)
        {
            audio.Stop();
        }
        Isplay = false;
    }
    void OnBecameVisible()
    {
        Isplay = true;
    }
}
