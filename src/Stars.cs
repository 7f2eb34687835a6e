/*
 * Collectible star. On entering a StartCollider trigger, it shows that collider's child sprite, or
 * adds 0.1 to its TweenAnimationSHow CountTimer if the sprite is already shown. It schedules a
 * coin sound 0.25 s later and reparents itself to the collider so it can slide to the centre.
 */
using UnityEngine;
using System.Collections;
public class Stars : MonoBehaviour 
{
    Animator StartAnimator;
    // 平滑度
    float smooth = 20.0f;
    // 是否触底
    float distance = 0.1f;
    void Start () 
    {
        StartAnimator = GetComponent<Animator>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="StartCollider")
        {
            if (!other.GetComponentInChildren<SpriteRenderer>().enabled)
            {
                other.GetComponentInChildren<SpriteRenderer>().enabled = true;
            }   
            else
            {
                other.GetComponentInChildren<TweenAnimationSHow>().CountTimer += 0.1f;
            }
            Invoke("PlaySound", 0.25f);
            StartCoroutine(MoveToPlayer(other.transform));

        }
    }
    public void PlaySound()
    {
        App.MgrAudio.MultPlay("coin_magic");
    }
    IEnumerator MoveToPlayer(Transform Player)
    {
        transform.parent = Player;
        // Set after reparenting, so the half scale is relative to the collider's scale.
        transform.localScale=new Vector2(0.5f,0.5f);
        // 设置成父物体
        // 时刻检测间距,如果小于一定距离,那么销毁物体
        while (true)
        {
            // Uses fixedDeltaTime together with WaitForFixedUpdate, so each move lasts exactly one
            // physics tick.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, Vector3.zero, smooth * Time.fixedDeltaTime);
            float dis = Vector3.Distance(this.transform.localPosition, Vector3.zero);
            if (dis < distance) 
            {
                // Plays the touch animation at four times speed, snaps to the centre and destroys
                // the star 0.35 s later, then leaves the loop.
                StartAnimator.SetTrigger("CarTough");
                StartAnimator.speed = 4;
                transform.localPosition = Vector3.zero;
                Destroy(this.gameObject, 0.35f);
                // 删除物体
                break;
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
