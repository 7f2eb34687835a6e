/*
 * When the car body enters this trigger, the bridge body drops under normal gravity with no
 * angular drag.
 */
using UnityEngine;

public class BridgeBeCome : MonoBehaviour
{
    public Rigidbody2D BridgeBody; 
	void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "CarBody")
        {
            BridgeBody.angularDrag = 0;
            BridgeBody.gravityScale = 1;
        }
    }
}
