/*
 * Limits dragging of the selection background. Near the ends the drag slows, past them it stops,
 * and while SelectScene.IsPress is set it is frozen. On release, a target past x 2.8 or below x 0
 * is tweened back to that edge.
 */
using UnityEngine;

public class NewSelectCameraDrag : MonoBehaviour {

    UIDragObject BackGrag;
    TweenPosition Tp;
	// Use this for initialization
	void Start () {
        App.MgrAudio.Play("stage_loop_testdrive", true, 0.5f, 1f);
        BackGrag = GetComponent<UIDragObject>();
        Tp = BackGrag.target.GetComponent<TweenPosition>();
	}


    void OnDrag()
    {
        // The checks run in order and later ones override earlier ones: at x 5 the drag follows
        // the pointer at 0.1 instead of 0.7, and at x 6 it stops.
        if (BackGrag.target.position.x<=-2.5f || BackGrag.target.position.x >= 4.5f)
        {
            BackGrag.dragMovement = new Vector3(0.1f,0,0);
        }
        else
        {
            BackGrag.dragMovement = new Vector3(0.7f, 0, 0);
        }

        if (BackGrag.target.position.x <=-3.8f || BackGrag.target.position.x >= 5.8f)
        {
            BackGrag.dragMovement = Vector3.zero;
        }
        if (SelectScene.IsPress)
        {
            BackGrag.dragMovement = Vector3.zero;
        }

    }

    void OnDragEnd()
    {
        if (BackGrag.target.position.x>2.8f)
        {
            Tp.from = BackGrag.target.position;
            Tp.to = new Vector3(2.8f,0,0);
            Tp.ResetToBeginning();
            Tp.PlayForward();
        }

        if (BackGrag.target.position.x < 0f)
        {
            Tp.from = BackGrag.target.position;
            Tp.to = Vector3.zero;
            Tp.ResetToBeginning();
            Tp.PlayForward();
        }
    }
}
