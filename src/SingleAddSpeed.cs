/*
 * Speed strip with three boost triggers. While a wheel stays in contact with this object, the car
 * enters the AddSpeed state unless it is Rocking. Each time a wheel enters any boost trigger,
 * every car body's x velocity is set to the wheel parent's x velocity plus AddSppd in the
 * direction of travel.
 */
using UnityEngine;
public class SingleAddSpeed : MonoBehaviour 
{
    public GameObject AddSpeed1;
    public GameObject AddSpeed2;
    public GameObject AddSpeed3;
    public float AddSppd = 3;
    void Start()
    {
        Collider2DEvent.Get(this.gameObject).Event_ColliderStay2D += delegate (GameObject go, Collision2D other)
        {
            ChangeState(other);
        };
        Collider2DEvent.Get(AddSpeed1).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            AddForce(other);
        };
        Collider2DEvent.Get(AddSpeed2).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            AddForce(other);
        };
        Collider2DEvent.Get(AddSpeed3).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            AddForce(other);
        };
    }
    void AddForce(Collider2D other)
    {
        if (other.tag == "Wheel")
        {
            // The velocity comes from the wheel's parent, so each wheel must be a child of an
            // object with a Rigidbody2D.
            Vector2 velocity = other.transform.parent.GetComponent<Rigidbody2D>().velocity;
            // Example: a parent velocity of (4, -1) with AddSppd 3 gives every body (7, -1), and
            // (-4, -1) gives (-7, -1); zero counts as forward.
            if (velocity.x >= 0)
            {
                for (int i = 0; i < CardFigerMove._instance.Carboody.Length; i++)
                {
                    // The velocity is assigned rather than added, so all bodies end with the same
                    // velocity, and y is copied from the parent as well.
                    CardFigerMove._instance.Carboody[i].GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x + AddSppd, velocity.y);
                }
            }
            else
            {
                for (int i = 0; i < CardFigerMove._instance.Carboody.Length; i++)
                {
                    CardFigerMove._instance.Carboody[i].GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x - AddSppd, velocity.y);
                }
            }
        }
    }
    void ChangeState(Collision2D other)
    {
        // Rocking is left alone, so a rocket boost is not overwritten while the wheel rolls on the
        // strip.
        if (other.collider.tag == "Wheel" && CardFigerMove._instance.NowCardSate != CarState.Rocking)
        {
            CardFigerMove._instance.NowCardSate = CarState.AddSpeed;
        }
    }
}
