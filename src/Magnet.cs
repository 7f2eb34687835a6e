/*
 * A pickup that responds to the first touch by a Car-tagged collider and then ignores any later
 * ones through ToughCar. It plays a collect sound, parents itself to PlayerBody and glides to that
 * object's origin. It then shrinks away over half a second and is replaced by a StartCollider
 * prefab parented to the player.
 */
using UnityEngine;
using System.Collections;

public class Magnet : MonoBehaviour {

    private Transform PlayerTs;
    private bool ToughCar;
    private float smooth = 20f;
    private float distance = 0.05f;
    // Use this for initialization
    void Start () {
        PlayerTs = GameObject.Find("PlayerBody").transform;
	}
	

    void OnTriggerEnter2D(Collider2D other)
    {
        if (ToughCar)
        {
            return;
        }
        if (other.tag=="Car")
        {
            ToughCar = true;

            App.MgrAudio.Play("item_collect_1", false, 1.0f, 1.0f);
            
            
            StartCoroutine(MOveToPlayer());
        }

    }

    void SpwanStartCollider() {
        GameObject go = Instantiate(App.MgrResource.Load("StartCollider", ResourceRoot.PrefabRoot), GameObject.Find("PlayerBody").transform.position, Quaternion.identity) as GameObject;
        go.transform.parent = PlayerTs;
        go.transform.localScale = Vector3.one;
        Destroy(this.gameObject);
    }

    IEnumerator MOveToPlayer() {
        TweenScale Ts= this.gameObject.AddComponent<TweenScale>();
        transform.parent = PlayerTs;
        transform.localScale = Vector3.one;
        while (true)
        {
            // Moves at most smooth times the fixed time step each step; at 20 and a 0.02 step,
            // that is 0.4 local units per physics frame.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition,Vector3.zero,smooth*Time.fixedDeltaTime);
            float dis = Vector3.Distance(transform.localPosition, Vector3.zero);
            // Snapping to the origin once within 0.05 ends the approach instead of leaving it to
            // creep closer forever.
            if (dis<distance)
            {
                transform.localPosition = Vector3.zero;
                Ts.from = Vector3.one;
                Ts.to = Vector3.zero;
                Ts.duration = 0.5f;
                Ts.style = UITweener.Style.Once;
                Ts.PlayForward();
                yield return new WaitForSeconds(Ts.duration);
                SpwanStartCollider();
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        
    }
}
