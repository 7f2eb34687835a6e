/*
 * Each CarBody entry alternates between DontUseGrivacity and IsUseGrivacity on that car, starting
 * with DontUseGrivacity. IsGonging holds which call comes next; only entries count, not exits.
 */
using UnityEngine;

public class RingGravityControl : MonoBehaviour
{
    public bool IsGonging=true;
	private void OnTriggerEnter2D(Collider2D other)
	{
        if (other.name == "CarBody")
        {
           if (IsGonging)
            {
                other.GetComponent<CardFigerMove>().DontUseGrivacity();
                IsGonging = false;
            }
           else
           {

               other.GetComponent<CardFigerMove>().IsUseGrivacity();
               IsGonging = true;
           }
        }
	}
	
}
