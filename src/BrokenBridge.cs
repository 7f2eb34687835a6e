/*
 * On the first collision with a Wheel- or Car-tagged collider, plays a crack sound. After 1.5 s
 * the body becomes dynamic and its collider a trigger, so it falls through what it rested on, and
 * it is destroyed 3 s after that.
 */
using UnityEngine;
using System.Collections;
public class BrokenBridge : MonoBehaviour 
{
    private bool IsCollider;
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag=="Wheel"|| other.collider.tag == "Car")
        {
            if (!IsCollider)
            {
                IsCollider = true;
                App.MgrAudio.MultPlay("rock_crack");
                StartCoroutine(BrokenBridgeFall());
            }  
        }
    }
    IEnumerator BrokenBridgeFall()
    {
        yield return new WaitForSeconds(1.5f);
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Collider2D>().isTrigger = true;
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
