/*
 * When the object named CarBody enters this trigger, the right barrier collider turns solid and
 * the left one becomes a pass-through trigger.
 */
using UnityEngine;

public class LeftToBarrer : MonoBehaviour {


    public Collider2D RightBarrerCollider;
    public Collider2D LeftBarrerCollider;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name=="CarBody")
        {
            RightBarrerCollider.isTrigger = false;
            LeftBarrerCollider.isTrigger = true;
        }
    }
}
