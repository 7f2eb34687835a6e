/*
 * Counterpart ring trigger with RingForward false. Alternate CarBody entries switch the car into
 * the Ring state with gravity off, then back to Normal with gravity on, rebuilding the steering
 * flags from the current touch. On the exit pass the trigger also moves back to a fixed local
 * position. It keeps its rotation and, 0.5 s later, only clears IsRing without forcing Left.
 */
using UnityEngine;
using System.Collections;
public class CarRingControllerRight : MonoBehaviour 
{
    /// <summary>
    /// Static handle set in Awake; if several instances exist, the last one to wake overwrites it.
    /// </summary>
    public static CarRingControllerRight _instance;
    /// <summary>
    /// True while waiting for the entry pass; each CarBody entry flips it.
    /// </summary>
    public bool IsGonging=true;
    void Awake()
    {
        _instance = this;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "CarBody")
        {
            if (IsGonging)
            {
                other.GetComponent<CardFigerMove>().DontUseGrivacity();
                other.GetComponent<CardFigerMove>().NowCardSate = CarState.Ring;
                other.GetComponent<CardFigerMove>().RingForward = false;
                other.GetComponent<CardFigerMove>().IsRing = true;
                IsGonging = false;
            }
            else
            {
                other.GetComponent<CardFigerMove>().IsUseGrivacity();
                FingerToughPosition();
                other.GetComponent<CardFigerMove>().NowCardSate = CarState.Normal;
                IsGonging = true;
                StartCoroutine(IsRingBeFalseed());
                transform.localPosition = new Vector3(-20.17f, 1.89f, 0);
            }
        }
    }
    IEnumerator IsRingBeFalseed()
    {
        yield return new WaitForSeconds(0.5f);
        FingerToughPosition();
        CardFigerMove._instance.IsRing = false;
    }
    void FingerToughPosition()
    {
        if (FingerGestures.Touches.Count != 0)
        {
            FingerGestures.Finger finger = FingerGestures.GetFinger(0);
            CardFigerMove._instance.IsControl = true;
            if (finger.Position.x > Screen.width * 0.5f) // 如果手指的位置在屏幕的右侧，那么汽车往右走
            {
                CardFigerMove._instance.Right = true;
            }
            else // 否则往左走
            {
                CardFigerMove._instance.Left = true;
            }
        }
        else
        {
            CardFigerMove._instance.IsControl = false;
        }
    }
}
