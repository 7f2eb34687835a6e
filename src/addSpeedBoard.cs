/*
 * Boost board with one or two contact surfaces and five boost triggers. While a wheel stays on
 * this board or the optional second board, the car enters the AddSpeed state unless it is Rocking.
 * A wheel entering any trigger plays a boost sound and sets every car body's x velocity to the
 * wheel parent's x velocity plus AddSppd in the direction of travel.
 */
using UnityEngine;
public class addSpeedBoard : MonoBehaviour 
{
    public GameObject AnotherAddSpeedBoard;
    public GameObject AddSpeed1;
    public GameObject AddSpeed2;
    public GameObject AddSpeed3;
    public GameObject AddSpeed4;
    public GameObject AddSpeed5;
    public float AddSppd=3;
    void Start () 
    {
        // Stay events repeat for every physics step of contact, so the state is set again as long
        // as a wheel stays on the board.
        Collider2DEvent.Get(this.gameObject).Event_ColliderStay2D += delegate(GameObject go, Collision2D other)
        {
            ChangeState(other);
        };
        // Only the second board is optional; the five AddSpeed triggers are used without a null
        // check, so all of them must be assigned.
        if (AnotherAddSpeedBoard!=null)
        {
            Collider2DEvent.Get(AnotherAddSpeedBoard).Event_ColliderStay2D += delegate(GameObject go, Collision2D other)
            {
                ChangeState(other);
            };
        }
        Collider2DEvent.Get(AddSpeed1).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            AddForce(other);
        };
        Collider2DEvent.Get(AddSpeed2).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            AddForce(other);
        };
        Collider2DEvent.Get(AddSpeed3).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            AddForce(other);
        };
        Collider2DEvent.Get(AddSpeed4).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            AddForce(other);
        };
        Collider2DEvent.Get(AddSpeed5).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            AddForce(other);
        };
    }
    void AddForce(Collider2D other)
    {
        if (other.tag == "Wheel")
        {
            // Plays once for each wheel entry, so each wheel that crosses a trigger plays it
            // again.
            App.MgrAudio.Play("cartoon_auto1", false);
            Vector2 velocity = other.transform.parent.GetComponent<Rigidbody2D>().velocity;
            // Example: with AddSppd 3, a parent moving at (5, 2) sets each body to (8, 2), and one
            // at (-5, 2) sets each to (-8, 2); zero counts as forward.
            if (velocity.x >= 0)
            {
                for (int i = 0; i < CardFigerMove._instance.Carboody.Length; i++)
                {
                    // The velocity is assigned rather than added, so all bodies share one
                    // velocity, with y taken from the wheel's parent.
                    CardFigerMove._instance.Carboody[i].GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x + AddSppd, velocity.y);
                }
            }
            else
            {
                for (int i = 0; i < CardFigerMove._instance.Carboody.Length; i++)
                {
                    CardFigerMove._instance.Carboody[i].GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x-AddSppd, velocity.y);
                }
            }
        }
    }
    void ChangeState(Collision2D other)
    {
        // Rocking takes priority over AddSpeed, so a rocket's state is kept while the wheel stays
        // on the board.
        if (other.collider.tag == "Wheel"&& CardFigerMove._instance.NowCardSate!= CarState.Rocking)
        {
            CardFigerMove._instance.NowCardSate = CarState.AddSpeed;
        }
    }
}
