/*
 * Loop trigger that switches the car between ring and normal modes on alternate CarBody entries.
 * On the entry pass it turns off the car's gravity and sets the Ring state with RingForward true.
 * On the next pass it restores gravity, rebuilds the steering flags from the current touch and
 * returns to Normal. It also resets itself to a fixed local position and a -30 degree rotation,
 * and 0.5 s later clears IsRing and forces Left.
 */
using UnityEngine;
using System.Collections;
public class CarRingController : MonoBehaviour 
{
    /// <summary>
    /// True means the next CarBody entry starts the ring; each entry flips it.
    /// </summary>
    public bool IsGonging=true;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name=="CarBody")
        {
            if (IsGonging)
            {
                other.GetComponent<CardFigerMove>().DontUseGrivacity();
                other.GetComponent<CardFigerMove>().NowCardSate = CarState.Ring;
                other.GetComponent<CardFigerMove>().RingForward = true;
                other.GetComponent<CardFigerMove>().IsRing = true;
                IsGonging = false;
            }
            else
            {
                other.GetComponent<CardFigerMove>().IsUseGrivacity();
                FingerToughPosition();
                other.GetComponent<CardFigerMove>().NowCardSate = CarState.Normal;
                IsGonging = true;
                StartCoroutine(IsRingBeFalse());
                transform.localPosition = new Vector3(1.28f, 2.86f, 0);
                transform.localEulerAngles = new Vector3(0, 0, -30);
            }
        }
    }
    IEnumerator IsRingBeFalse()
    {
        yield return new WaitForSeconds(0.5f);
        // Reads the touch again after the delay, so a finger placed during the half second still
        // sets the steering flags.
        FingerToughPosition();
        CardFigerMove._instance.IsRing = false;
        CardFigerMove._instance.Left = true;
    }
    void FingerToughPosition()
    {
        // With no finger down the car is marked as uncontrolled; otherwise the first finger picks
        // the direction.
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
