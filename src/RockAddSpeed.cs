/*
 * When a Car-tagged collider with CardFigerMove enters, sets the singleton car's state to
 * AddRightRingSpeed and plays the acceleration sound. It then moves RingLeftShow to a fixed local
 * position and deactivates itself, so it fires only once until re-enabled.
 */
using UnityEngine;

public class RockAddSpeed : MonoBehaviour
{
    public GameObject RingLeftShow;
    private SingleaBodyCarAngleController single;
    private TwoBodyCardAngleController two;

	private void OnTriggerEnter2D(Collider2D other)
	{
        // The collider's own CardFigerMove is only checked here; the state change goes to
        // CardFigerMove._instance.
        if (other.tag == "Car"&&other.GetComponent<CardFigerMove>()!=null)
        {
            CardFigerMove._instance.NowCardSate = CarState.AddRightRingSpeed;
            App.MgrAudio.MultPlay("car_accelerate");
            RingLeftShow.transform.localPosition=new Vector3(-4.25f,-4.82f,0);
            gameObject.SetActive(false);
        }
	}
    private void FindObject()
    {
        two = FindObjectOfType<TwoBodyCardAngleController>();
        single = FindObjectOfType<SingleaBodyCarAngleController>();
        if (two!= null)
        {
            two.enabled = false;       
        }
        if (single != null)
        {
            single.enabled = false;
        }
    }
}
