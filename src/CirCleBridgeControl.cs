/*
 * When a Car-tagged collider enters, sets the bridge's local z rotation to Angle. The value is
 * absolute, so repeated entries do not accumulate.
 */
using UnityEngine;

public class CirCleBridgeControl : MonoBehaviour {
    public Transform CircleBridge;
    public float Angle=18;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Car")
        {
            CircleBridge.localEulerAngles = new Vector3(0, 0, Angle);
        }
    }
}
