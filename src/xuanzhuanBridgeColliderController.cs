/*
 * When a Car-tagged collider enters, sets every listed collider's trigger flag to IsIgnoreCollide,
 * so they turn pass-through when it is true. It also resets xuanzhuanCenter's rotation to zero.
 */
using UnityEngine;

public class xuanzhuanBridgeColliderController : MonoBehaviour
{

    public Transform xuanzhuanCenter;

    public Collider2D[] ChangeTriggerCollider;

    public bool IsIgnoreCollide;

   
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Car")
        {
            for (int i = 0; i < ChangeTriggerCollider.Length; i++)
            {
                ChangeTriggerCollider[i].GetComponent<Collider2D>().isTrigger = IsIgnoreCollide;
            }
            xuanzhuanCenter.localEulerAngles = Vector3.zero;
        }
       
    }
}
