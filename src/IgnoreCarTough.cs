/*
 * When a Car-tagged collider enters, sets isTrigger to IsIgnoreCollide on each listed collider and
 * on each terrain's polygon collider. True lets the car pass through them, and false makes them
 * solid again.
 */
using UnityEngine;
public class IgnoreCarTough : MonoBehaviour 
{
    public Collider2D[] ChangeTriggerCollider;
    public bool IsIgnoreCollide;
    public GameObject[] Terrains;
    private Collider2D[] TerrainsColliders;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Car")
        {
            for (int i = 0; i < ChangeTriggerCollider.Length; i++)
            {
                ChangeTriggerCollider[i].GetComponent<Collider2D>().isTrigger = IsIgnoreCollide;
            }
            for (int i = 0; i < Terrains.Length; i++)
            {
                Terrains[i].GetComponent<PolygonCollider2D>().isTrigger = IsIgnoreCollide;
            }
        }
    }
}
