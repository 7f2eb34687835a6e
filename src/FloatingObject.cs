using UnityEngine;

/// <summary>
/// Keeps a car part afloat: below WaterLevel its body is pushed up, harder the deeper it is
/// (full Buoyancy from one unit down).
/// </summary>
public class FloatingObject : MonoBehaviour
{
    public float WaterLevel = 0f;
    /// <summary>Upward acceleration at full depth; above gravity's 9.81 so the part rises.</summary>
    public float Buoyancy = 15f;

    void FixedUpdate()
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        float depth = WaterLevel - transform.position.y;
        if (body && depth > 0)
        {
            body.AddForce(Vector2.up * Buoyancy * body.mass * Mathf.Clamp01(depth));
        }
    }
}
