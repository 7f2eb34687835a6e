/*
 * Activates the RightRocket object when a Car-tagged collider enters this trigger.
 */
using UnityEngine;
public class RightRocketShow : MonoBehaviour
{
    public GameObject RightRocket;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Car")
        {
            RightRocket.SetActive(true);
        }
    }
}
