/*
 * Relays the 2D collision and trigger callbacks Unity sends to this object as C# events, each
 * passing the receiving GameObject first, so one handler can serve several objects.
 */
using UnityEngine;
using System;

/// <summary>
/// Forwards an object's 2D collision and trigger messages to subscribers, with the object itself.
/// </summary>
public class Collider2DEvent : MonoBehaviour
{
    public event Action<GameObject, Collision2D> Event_ColliderEnter2D;
    public event Action<GameObject, Collision2D> Event_ColliderStay2D;
    public event Action<GameObject, Collision2D> Event_ColliderExit2D;
    public event Action<GameObject, Collider2D> Event_TriggerEnter2D;
    public event Action<GameObject, Collider2D> Event_TriggerExit2D;

    /// <summary>
    /// Reuses the component already on go, so repeated calls add handlers to one set of events
    /// instead of adding a second relay.
    /// </summary>
    public static Collider2DEvent Get(GameObject go)
    {
        Collider2DEvent e = go.GetComponent<Collider2DEvent>();
        return e ? e : go.AddComponent<Collider2DEvent>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // An event with no subscribers is null, so each relay checks before invoking it.
        if (Event_ColliderEnter2D != null) Event_ColliderEnter2D(gameObject, other);
    }

    void OnCollisionStay2D(Collision2D other)
    {
        if (Event_ColliderStay2D != null) Event_ColliderStay2D(gameObject, other);
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (Event_ColliderExit2D != null) Event_ColliderExit2D(gameObject, other);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Event_TriggerEnter2D != null) Event_TriggerEnter2D(gameObject, other);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (Event_TriggerExit2D != null) Event_TriggerExit2D(gameObject, other);
    }
}
