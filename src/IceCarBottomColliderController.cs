/*
 * Every half second, checks whether this object lies outside the x range between two scene
 * markers. Outside it, one child is spawned from the collider prefab; inside it, that child is
 * destroyed. This way the extra collider exists only beyond the markers.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class IceCarBottomColliderController : MonoBehaviour 
{
    public Transform Left;
    public Transform Right;
    public GameObject BottomLeftBottomCollder;
    private GameObject NewGameobject;
    /// <summary>
    /// Prevents a second child from being spawned while one already exists.
    /// </summary>
    public bool IsHaveCollider;
    void Start ()
    {
        // These lookups replace any inspector values, so objects with exactly these names must be
        // in the scene when Start runs.
        Left = GameObject.Find("ESCAnmationLeft").transform;
        Right = GameObject.Find("ESCAnmationRight").transform;
        StartCoroutine(ShowCollider());
    }
    IEnumerator ShowCollider()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            // The check runs only every 0.5 s, so the child can appear or vanish up to half a
            // second after the object crosses a marker.
            if (transform.position.x< Left.position.x||transform.position.x>Right.position.x)
            {
                if (!IsHaveCollider)
                {
                    NewGameobject = Instantiate(BottomLeftBottomCollder, gameObject.transform.position, transform.rotation) as GameObject;
                    NewGameobject.transform.parent = gameObject.transform;
                    NewGameobject.transform.localPosition = Vector3.zero;
                    NewGameobject.transform.localScale = Vector3.one;
                    IsHaveCollider = true;
                }
            }
            else
            {
                Destroy(NewGameobject);
                IsHaveCollider = false;
            }
        }
    }
}
