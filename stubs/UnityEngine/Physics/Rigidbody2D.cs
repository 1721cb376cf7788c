// Stands in for UnityEngine.Rigidbody2D, ForceMode2D and RigidbodyConstraints2D: a body that keeps its values and moves by its velocity each fixed step.
using System;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        /// <summary>Degrees per second about z.</summary>
        public float angularVelocity { get; set; }

        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float mass { get; set; } = 1f;
        public RigidbodyConstraints2D constraints { get; set; }

        /// <summary>Force changes velocity over one fixed step, Impulse at once; kinematic bodies take no force.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            float scale = mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
            velocity += force * (scale / mass);
        }

        /// <summary>As AddForce, for spin; the body's inertia is taken as its mass.</summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            float scale = mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
            angularVelocity += torque * (scale / mass) * Mathf.Rad2Deg;
        }
    }
}
