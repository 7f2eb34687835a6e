// Stand-in for the NGUI UI library: moves its target by each OnDrag delta, scaled per axis by
// dragMovement.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
    public Transform target;
    public Vector3 dragMovement = Vector3.one;

    void OnDrag(Vector2 delta)
    {
        if (!enabled || target == null) return;
        target.position += new Vector3(delta.x * dragMovement.x, delta.y * dragMovement.y, 0f);
    }
}
