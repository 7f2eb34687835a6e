/*
 * When a Wheel first enters this trigger, this lowers a linked bridge piece by a random amount and
 * plays a crack sound. It then starts a coroutine that sets StayGround on BhWheelStayGround and
 * BeWheelStayGround and waits a second. After that the piece falls under physics while it fades,
 * and finally the piece and this object are destroyed.
 */
using UnityEngine;
using System.Collections;
public class Bridgepieces : MonoBehaviour 
{
    public GameObject DropBridgePieces;
    /// <summary>
    /// Set on the first wheel hit so the sink, sound and drop coroutine run only once.
    /// </summary>
    private bool IsTough;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Wheel" && !IsTough)
        {
            // The random sink is between 0.02 and 0.08 world units.
            float sink = Random.Range(0.02f, 0.08f);
            if (DropBridgePieces != null)
            {
                DropBridgePieces.transform.position -= new Vector3(0, sink, 0);
                App.MgrAudio.MultPlay("rock_crack");
            }
            StartCoroutine(BridgepiecesDrop());
            IsTough = true;
        }
    }
    public IEnumerator BridgepiecesDrop()
    {
        BhWheelStayGround._instance.StayGround = true;
        BeWheelStayGround._instance.StayGround = true;
        // The StayGround flags are set before this delay, so they are in place while the piece is
        // still kinematic.
        yield return new WaitForSeconds(1);
        if (DropBridgePieces != null)
        {
            DropBridgePieces.GetComponent<Rigidbody2D>().isKinematic = false;
            float timer = 0;
            // Fades until the alpha reaches 0 at 2.55 s; the piece and the plank go 4 s later.
            while (timer < 2.55f)
            {
                if (DropBridgePieces != null)
                {
                    timer = timer + Time.deltaTime;
                    DropBridgePieces.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (255 - 100 * timer) / 255);
                }
                yield return new WaitForFixedUpdate();
            }
        }
        yield return new WaitForSeconds(4);
        Destroy(DropBridgePieces);
        Destroy(gameObject);
    }
}
