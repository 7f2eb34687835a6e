/*
 * Drives one falling stone built from several piece colliders. UseGrity turns on gravity for the
 * body and the pieces, and SuiLie pushes each piece sideways away from the centre. The first hit
 * on a listed tag plays a sound, removes the body's Rigidbody2D and calls BeCantSee. BeCantSee
 * fades and shrinks the pieces and destroys the stone after two seconds.
 */
using UnityEngine;

public class DropStone : MonoBehaviour {
    public PolygonCollider2D[] StoneColliders;

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Ground hits play rocks_hit; every other listed tag plays rocks_hit_1.
        if (other.collider.tag=="Car" ||other.collider.tag=="Ground"||other.collider.tag=="Saw" || other.collider.tag == "Tool" || other.collider.tag == "Wheel" || other.collider.tag == "C1")
        {
			if(other.collider.tag=="Ground"){
				App.MgrAudio.MultPlay("rocks_hit", 1,1.3f);
			}else{
        		App.MgrAudio.MultPlay("rocks_hit_1", 1,1.0f);
			}
			for (int i = 0; i < StoneColliders.Length; i++)
            {
                StoneColliders[i].isTrigger = false;
                // Removing the body's Rigidbody2D and making its own collider a trigger takes the
                // stone body out of the physics response once it has landed.
                Destroy(GetComponent<Rigidbody2D>());
                GetComponent<PolygonCollider2D>().isTrigger = true;
            }
            BeCantSee();
        }
    }

    public void SuiLie() //碎裂
    {
        for (int i = 0; i < StoneColliders.Length; i++)
        {
            // A piece right of centre moves up to 0.2 further right and any other piece up to 0.2
            // left, so the pieces spread apart; a piece at exactly 0 moves left.
            if (StoneColliders[i].transform.localPosition.x > 0)
            {
                StoneColliders[i].transform.localPosition += new Vector3(Random.Range(0.0f, 0.2f), 0, 0);
            }
            else
            {
                StoneColliders[i].transform.localPosition += new Vector3(Random.Range(-0.2f, 0.0f), 0, 0);
            }
        }
    }

    public void PlayeTweenAlpha()
    {
        for (int i = 0; i < StoneColliders.Length; i++)
        {
            StoneColliders[i].GetComponent<TweenAlpha>().duration = 0.5f;
            StoneColliders[i].GetComponent<TweenAlpha>().PlayForward();
        }
    }

    public void BeCantSee()
    {
        for (int i = 0; i < StoneColliders.Length; i++)
        {
            StoneColliders[i].GetComponent<TweenScale>().duration = 2f;
            StoneColliders[i].GetComponent<TweenScale>().PlayForward();
            StoneColliders[i].GetComponent<TweenAlpha>().duration = 2f;
            StoneColliders[i].GetComponent<TweenAlpha>().from = 1;
            StoneColliders[i].GetComponent<TweenAlpha>().to = 0;
            StoneColliders[i].GetComponent<TweenAlpha>().PlayForward();
        }
        // The delay matches the two-second tweens, so the object is removed as the fade ends.
        Destroy(this.gameObject, 2f);
    }

    public void UseGrity()
    {
        GetComponent<PolygonCollider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        for (int i = 0; i < StoneColliders.Length; i++)
        {
            StoneColliders[i].GetComponent<Rigidbody2D>().gravityScale = 1;
        }
    }
}
