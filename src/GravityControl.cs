/*
 * Sets an entering body's gravity scale to 1, or to -1 when IsUseGravity is off, which reverses
 * its gravity.
 */
using UnityEngine;
public class GravityControl : MonoBehaviour 
{
    public bool  IsUseGravity=true;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (IsUseGravity)
        {
            other.GetComponent<Rigidbody2D>().gravityScale = 1;
        }
        else if (!IsUseGravity)
        {
            other.GetComponent<Rigidbody2D>().gravityScale = -1;
        }
    }
}
