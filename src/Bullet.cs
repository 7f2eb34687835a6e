/*
 * Fades a sprite in, then gives it physics, then fades it out on impact. Once nearly opaque, it
 * gains a very light Rigidbody2D. When it hits something that is not a car, wheel or saw, it
 * detaches from its parent and starts fading. At alpha under 0.05 it is destroyed.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public bool IsBecomeKind = true;
    public bool IsChangeApha=false;
    float Alphatime;
    float IsBeKindTime = 0;
    void Start()
    {
        Physics2D.IgnoreLayerCollision(8, 14);
        Physics2D.IgnoreLayerCollision(25, 14);
        
    }
    void Update()
    {
        ToBeKind();
        ToBeTransparent();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag !="Car"&&other.collider.tag !="Wheel"&&other.collider.tag!="Saw")
        {
            IsChangeApha = true;
            // Unparenting stops the bullet from following its former parent while it fades.
            transform.parent = null;
        }
    }
    void ToBeKind()
    {
        if (IsBecomeKind)
        {
            Alphatime += Time.deltaTime;
            GetComponent<SpriteRenderer>().color =
                new Color(1, 1, 1, ((90 * Alphatime)) / 255);
            if(GetComponent<SpriteRenderer>().color.a > 0.95f)
            {
                IsBecomeKind = false;
                gameObject.AddComponent<Rigidbody2D>().mass = 0.0001f;
                Alphatime = 0;
            }
        }
    }
    void ToBeTransparent()
    {
        if (IsChangeApha)
        {
            IsBeKindTime+=Time.deltaTime;
            GetComponent<SpriteRenderer>().color =
                     new Color(1, 1, 1, (255 - 50.5f * IsBeKindTime) / 255);
            if(GetComponent<SpriteRenderer>().color.a < 0.05f)
            {
                IsChangeApha = false;
                Destroy(gameObject);
            }
        }
    }
}
