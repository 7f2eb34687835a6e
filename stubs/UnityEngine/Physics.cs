// Stand-in for the Unity engine (UnityEngine): 2D physics. Plain: a fixed step moves each body by its
// velocity and turns it by its angular velocity; forces and impulses change velocity by mass; a hinge
// with a motor turns unless its body's rotation is fixed. There is no gravity and no collision
// detection: the host delivers collisions (it builds Collision2D) and triggers as messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f, gravityScale = 1;
        public bool fixedAngle, isKinematic;
        public Vector2 centerOfMass;
        public Vector2 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        float Change(ForceMode2D mode) { return (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1) / mass; }
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force * Change(mode); }
        public void AddRelativeForce(Vector2 force, ForceMode2D mode) { AddForce(transform.TransformDirection(force), mode); }
        public void AddRelativeForce(Vector2 force) { AddRelativeForce(force, ForceMode2D.Force); }
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
        {
            AddForce(force, mode);
            Vector2 r = position - worldCenterOfMass;
            AddTorque(r.x * force.y - r.y * force.x, mode);
        }
        // Torque in the plain model: the body's inertia is taken as its mass; angular velocity in degrees/s.
        public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
        public void AddTorque(float torque, ForceMode2D mode) { if (!fixedAngle) angularVelocity += torque * Change(mode) * Mathf.Rad2Deg; }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity = velocity * (1 / (1 + drag * dt));
            angularVelocity = fixedAngle ? 0 : angularVelocity * (1 / (1 + angularDrag * dt));
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt, Space.World);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class PolygonCollider2D : Collider2D { }

    /// <summary>A collision as the engine reports it to the object hit; the host builds it.</summary>
    public class Collision2D
    {
        public Collider2D collider;
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
    public struct JointAngleLimits2D { public float min, max; }

    public class HingeJoint2D : Behaviour
    {
        public bool useMotor;
        public JointMotor2D motor;
        public JointAngleLimits2D limits;
        public float jointAngle;

        internal void Step(float dt)
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            if (!useMotor || !enabled || (body != null && body.fixedAngle)) return;
            float angle = jointAngle + motor.motorSpeed * dt;
            transform.Rotate(0, 0, angle - jointAngle);
            jointAngle = angle;
        }
    }
    public class SpringJoint2D : Behaviour { public float frequency = 1; }

    public static class Physics2D
    {
        static readonly HashSet<int> ignored = new HashSet<int>();
        static int Key(int a, int b) { return a < b ? a * 32 + b : b * 32 + a; }
        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore) ignored.Add(Key(layer1, layer2)); else ignored.Remove(Key(layer1, layer2));
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Key(layer1, layer2)); }

        internal static void Reset() { ignored.Clear(); }
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Step(dt);
            foreach (HingeJoint2D hinge in Object.FindObjectsOfType<HingeJoint2D>()) hinge.Step(dt);
        }
    }
}
