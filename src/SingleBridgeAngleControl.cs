/*
 * When a Car-tagged collider enters, gravity is turned on for the round bridge and its angular
 * drag is set to Angle.
 */
using UnityEngine;

public class SingleBridgeAngleControl : MonoBehaviour {

    public Rigidbody2D CircleBridge;
    public float Angle;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Car")
        {
            CircleBridge.gravityScale = 1;
            CircleBridge.angularDrag= Angle;
        }
    }

    
}
