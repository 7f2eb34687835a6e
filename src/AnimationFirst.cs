/*
 * Clears IsShowFire and starts looping the index audio on start; the two public methods switch
 * RodeSpriteRender's sorting order between 15 and 18, drawing it beneath or above sprites at the
 * orders in between.
 */
using UnityEngine;

public class AnimationFirst : MonoBehaviour {
    public Transform Shadown1;
    public SpriteRenderer RodeSpriteRender;
	// Use this for initialization
	void Start ()
    {
        App.MgrData.IsShowFire = false;
        App.MgrAudio.Play("index_loop_testdrive",true);
	}

    public void RenderBecomeLow()
    {
        RodeSpriteRender.sortingOrder = 15;
    }

    public void RenderBecomeHigh()
    {
        RodeSpriteRender.sortingOrder = 18;
    }
}
