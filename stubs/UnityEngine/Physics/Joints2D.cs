// Stands in for UnityEngine's 2D joints (FixedJoint2D, HingeJoint2D, TargetJoint2D): they keep their values; Physics2D.Step reads them.
namespace UnityEngine
{
    public abstract class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }

        /// <summary>A joint whose break force is 0 or less counts as broken.</summary>
        public float breakForce { get; set; } = float.PositiveInfinity;
    }

    /// <summary>While enabled and unbroken, holds a body under another body to it (see Physics2D.Step).</summary>
    public class FixedJoint2D : Joint2D
    {
        public Vector2 connectedAnchor { get; set; }
    }

    /// <summary>While enabled and unbroken, holds a body under another body to it (see Physics2D.Step).</summary>
    public class HingeJoint2D : Joint2D
    {
    }

    /// <summary>While enabled, holds its body at target (see Physics2D.Step).</summary>
    public class TargetJoint2D : Joint2D
    {
        Vector2 targetPoint;

        /// <summary>Whether target was ever given; until then the body is held where it is.</summary>
        internal bool hasTarget;

        public bool autoConfigureTarget { get; set; } = true;

        public Vector2 target
        {
            get => targetPoint;
            set
            {
                targetPoint = value;
                hasTarget = true;
            }
        }
    }
}
