/*
 * Plays the conveyor sound at pitch 1.5 and sets IsPlayOver when this object's TweenPosition
 * finishes. CarCommentDrag.OnPress allows parts to be dragged only after that flag is true.
 */
using UnityEngine;

public class Transfer : MonoBehaviour
{
    public static Transfer _instance;
    public bool IsPlayOver;
    private TweenPosition tweenpos;
    private UIDragObject[] uidragobjects;
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        AudioSource efx = App.MgrAudio.Play("factory_conveyor1", false, 1, 1);
        efx.pitch = 1.5f;
        tweenpos = GetComponent<TweenPosition>();

        EventDelegate.Add(tweenpos.onFinished, OnTweenOver);
    }

    void OnTweenOver()
    {
        IsPlayOver = true;
    }
}
