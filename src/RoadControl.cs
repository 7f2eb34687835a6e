/*
 * When CarBody enters, sets the handrail's fixedAngle to IsFixed, locking or unlocking its
 * rotation.
 */
using UnityEngine;

public class RoadControl : MonoBehaviour
{
    public Rigidbody2D Handrail;
    public bool IsFixed = false;
    
	void OnTriggerEnter2D (Collider2D other) 
    {
        if (other.name =="CarBody")
        {
            Handrail.fixedAngle = IsFixed;
        }
    }
}
