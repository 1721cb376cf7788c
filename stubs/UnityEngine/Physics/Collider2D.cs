// Stands in for UnityEngine.Collider2D and its shapes (circle, box, capsule, polygon): axis-aligned shapes at the transform, scaled by lossyScale.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        /// <summary>The body this collider moves with: on its own object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();

        /// <summary>The box around the collider's shape in world space.</summary>
        public Bounds bounds
        {
            get
            {
                Shape2D s = WorldShape();
                Vector2 half = s.isCircle ? new Vector2(s.radius, s.radius) : s.half;
                return new Bounds(new Vector3(s.center.x, s.center.y, transform.position.z), new Vector3(half.x * 2f, half.y * 2f, 0f));
            }
        }

        /// <summary>The collider's shape in world space; rotation is not taken into account.</summary>
        internal abstract Shape2D WorldShape();

        internal Vector2 Scale2D()
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(Math.Abs(s.x), Math.Abs(s.y));
        }

        internal Shape2D BoxShape(Vector2 size)
        {
            Vector2 s = Scale2D();
            return Shape2D.Box(transform.position, new Vector2(size.x * s.x * 0.5f, size.y * s.y * 0.5f));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Shape2D WorldShape()
        {
            Vector2 s = Scale2D();
            return Shape2D.Circle(transform.position, radius * Math.Max(s.x, s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Shape2D WorldShape() => BoxShape(size);
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(0.5f, 1f);

        // The capsule is taken as the box around it.
        internal override Shape2D WorldShape() => BoxShape(size);
    }

    public class PolygonCollider2D : Collider2D
    {
        // With no sprite outline to follow, the polygon is taken as a unit box.
        internal override Shape2D WorldShape() => BoxShape(new Vector2(1f, 1f));
    }

    /// <summary>A circle or an axis-aligned box in world space, with the tests the physics stand-in needs.</summary>
    internal struct Shape2D
    {
        internal bool isCircle;
        internal Vector2 center;
        internal float radius;
        internal Vector2 half;

        internal static Shape2D Circle(Vector2 center, float radius) => new Shape2D { isCircle = true, center = center, radius = radius };

        internal static Shape2D Box(Vector2 center, Vector2 half) => new Shape2D { center = center, half = half };

        Vector2 ClosestPoint(Vector2 p) => isCircle
            ? (p - center).sqrMagnitude <= radius * radius ? p : center + (p - center).normalized * radius
            : new Vector2(Mathf.Clamp(p.x, center.x - half.x, center.x + half.x), Mathf.Clamp(p.y, center.y - half.y, center.y + half.y));

        internal bool Contains(Vector2 p) => (ClosestPoint(p) - p).sqrMagnitude <= 1e-10f;

        internal bool Overlaps(Shape2D other)
        {
            if (isCircle && other.isCircle)
            {
                float r = radius + other.radius;
                return (center - other.center).sqrMagnitude <= r * r;
            }
            if (!isCircle && !other.isCircle)
                return Math.Abs(center.x - other.center.x) <= half.x + other.half.x
                    && Math.Abs(center.y - other.center.y) <= half.y + other.half.y;
            Shape2D circle = isCircle ? this : other, box = isCircle ? other : this;
            return (box.ClosestPoint(circle.center) - circle.center).sqrMagnitude <= circle.radius * circle.radius;
        }

        /// <summary>Distance along a ray (unit direction) to where it enters the shape, or -1 when it misses within maxDistance.</summary>
        internal float RayDistance(Vector2 origin, Vector2 direction, float maxDistance)
        {
            if (Contains(origin)) return 0f;
            float t;
            if (isCircle)
            {
                Vector2 m = origin - center;
                float b = Vector2.Dot(m, direction), c = m.sqrMagnitude - radius * radius;
                float disc = b * b - c;
                if (b > 0f || disc < 0f) return -1f;
                t = -b - (float)Math.Sqrt(disc);
            }
            else
            {
                float tMin = 0f, tMax = float.PositiveInfinity;
                if (!Slab(origin.x, direction.x, center.x - half.x, center.x + half.x, ref tMin, ref tMax)) return -1f;
                if (!Slab(origin.y, direction.y, center.y - half.y, center.y + half.y, ref tMin, ref tMax)) return -1f;
                t = tMin;
            }
            return t <= maxDistance ? t : -1f;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }
    }
}
