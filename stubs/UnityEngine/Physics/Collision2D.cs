// Stands in for UnityEngine.Collision2D and RaycastHit2D: what a contact message and a ray query report.
namespace UnityEngine
{
    public class Collision2D
    {
        /// <summary>The other collider in the contact.</summary>
        public Collider2D collider { get; internal set; }

        /// <summary>The other collider's body, if it has one.</summary>
        public Rigidbody2D rigidbody { get; internal set; }

        /// <summary>The other body's object, or the other collider's when it has no body.</summary>
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;

        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;

        /// <summary>The hit body's transform, or the collider's when it has no body.</summary>
        public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
