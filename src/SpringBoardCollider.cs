/*
 * On a wheel collision, sets the velocity of the wheel's parent body to the fixed (xSpeed,
 * YSpeed), replacing whatever speed it had.
 */
using UnityEngine;
public class SpringBoardCollider : MonoBehaviour {
    public float xSpeed;
    public float YSpeed;
    void Start () 
    {
        
    }
    void Update () 
    {
        
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag=="Wheel")
        {
            other.collider.transform.parent.GetComponent<Rigidbody2D>().velocity = new Vector2(xSpeed, YSpeed);
        }
    }
}
