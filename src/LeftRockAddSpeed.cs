/*
 * One-shot trigger: the first Car entry puts the car into the AddLeftRingSpeed state, plays an
 * acceleration sound and moves RingRightShow to a fixed local pose. It then deactivates itself so
 * it cannot fire again.
 */
using UnityEngine;
public class LeftRockAddSpeed : MonoBehaviour 
{
    public GameObject RingRightShow;
    private SingleaBodyCarAngleController single;
    private TwoBodyCardAngleController two;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Car")
        {
            CardFigerMove._instance.NowCardSate = CarState.AddLeftRingSpeed;
            App.MgrAudio.MultPlay("car_accelerate");
            RingRightShow.transform.localPosition = new Vector3(-16.44f, -5.37f, 0);
            RingRightShow.transform.localEulerAngles = new Vector3(0, 0, -60);
            gameObject.SetActive(false);
        }
    }
}
