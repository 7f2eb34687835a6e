/*
 * A draggable part with a Shade object: it is hidden in Awake and shown on every trigger stay,
 * after the base snap logic runs.
 */
using UnityEngine;

public class ShipCarpropeller : CarCommentDrag
{
    public GameObject Shade;

    void Awake()
    {
        base.Awake();
        Shade.SetActive(false);
    }
    new void OnTriggerStay2D(Collider2D other)
    {
        base.OnTriggerStay2D(other);
        Shade.SetActive(true);
    }
}
