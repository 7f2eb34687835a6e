/*
 * Every half second, enables this object's BoxCollider2D when it is left of Left or right of Right
 * and disables it between them. As a result the collider acts only outside that x range, with up
 * to 0.5 s of lag.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class WoodCarBehindColliderCarBodyCollider : MonoBehaviour 
{
    public Transform Left;
    public Transform Right;
    void Start () 
    {
        StartCoroutine(BottomColliderShow());
    }
    IEnumerator BottomColliderShow()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (transform.position.x < Left.position.x || transform.position.x > Right.position.x)
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}
