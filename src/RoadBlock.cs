/*
 * Pushable block. On collisions with car parts or saws, it copies the hitter's velocity, jumps
 * XMove units and takes an XOffset impulse in the hitter's x direction, then plays a hit sound.
 * After the second hit it turns off collisions between its layer and layers 8, 20 and 14.
 */
using UnityEngine;
public class RoadBlock : MonoBehaviour
{
    public int OwnLayer;
    private int hitCount;
    public float XOffset = 8.0f;
    public int XMove = 1;
    void Start()
    {
        hitCount = 0;
        // Layer collision settings in Physics2D are global, so these pairs are re-enabled at start
        // in case they were left ignored.
        Physics2D.IgnoreLayerCollision(8, OwnLayer, false);
        Physics2D.IgnoreLayerCollision(20, OwnLayer, false);
        Physics2D.IgnoreLayerCollision(14, OwnLayer, false);
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "Car" || other.collider.tag == "Wheel" || other.collider.tag == "Head" || other.collider.tag == "Saw")
        {
            if (other.collider.GetComponent<Rigidbody2D>()!=null)
            {
                transform.GetComponent<Rigidbody2D>().velocity = other.collider.GetComponent<Rigidbody2D>().velocity;
            }
            if (other.collider.GetComponent<Rigidbody2D>() != null)
            {
                // A hitter with zero x speed matches neither branch, so the block only takes the
                // copied velocity.
                if (other.collider.GetComponent<Rigidbody2D>().velocity.x>0)
                {
                    transform.position += new Vector3(XMove, 0, 0);
                    transform.GetComponent<Rigidbody2D>().AddForce(Vector2.right * XOffset,ForceMode2D.Impulse);
                }
                if (other.collider.GetComponent<Rigidbody2D>().velocity.x < 0)
                {
                    transform.position += new Vector3(-XMove, 0, 0);
                    transform.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * XOffset, ForceMode2D.Impulse);
                }
            }
            App.MgrAudio.MultPlay("car_falldown_hit");
            hitCount++;
            // For example, the first hit leaves hitCount at 1 with collisions on; the second
            // disables the three layer pairs, so later hits pass through every object on OwnLayer.
            if (hitCount >= 2)
            {
                Physics2D.IgnoreLayerCollision(8, OwnLayer, true);
                Physics2D.IgnoreLayerCollision(20, OwnLayer, true);
                Physics2D.IgnoreLayerCollision(14, OwnLayer, true);
            }
        }
    } 
}
