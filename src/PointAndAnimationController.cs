/*
 * While a Car-tagged collider stays in this trigger, IsPointCar and IsAnimation are held false.
 * Both are set back to true when it leaves.
 */
using UnityEngine;

public class PointAndAnimationController : MonoBehaviour {

	void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Car")
        {
            CardFigerMove._instance.IsPointCar = false;
           App.MgrData.IsAnimation = false;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Car")
        {
            
            CardFigerMove._instance.IsPointCar = true;
            App.MgrData.IsAnimation = true;

        }
    }
}
