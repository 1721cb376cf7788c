// Stands in for UnityEngine.Physics2D: gravity, the fixed step that moves bodies and sends contact messages, and shape queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>Every layer but Unity's "Ignore Raycast" (2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // Pairs overlapping at the end of the last step, and whether each began as a trigger contact.
        internal static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        /// <summary>
        /// One fixed step: moves the bodies, then sends OnCollision/OnTrigger Enter2D, Stay2D and
        /// Exit2D for pairs of colliders that began, went on or stopped overlapping.
        /// </summary>
        internal static void Step(float dt)
        {
            MoveBodies(dt);
            FindContacts(out var now);

            var messages = new List<(Collider2D self, Collider2D other, bool trigger, string phase)>();
            foreach (var pair in now)
            {
                string phase = contacts.TryGetValue(pair.Key, out bool wasTrigger) && wasTrigger == pair.Value ? "Stay" : "Enter";
                messages.Add((pair.Key.Item1, pair.Key.Item2, pair.Value, phase));
                messages.Add((pair.Key.Item2, pair.Key.Item1, pair.Value, phase));
            }
            foreach (var pair in contacts)
                if (!now.TryGetValue(pair.Key, out bool trigger) || trigger != pair.Value)
                {
                    messages.Add((pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit"));
                    messages.Add((pair.Key.Item2, pair.Key.Item1, pair.Value, "Exit"));
                }
            contacts = now;

            // Exits go first, so a pair that turned from trigger to solid contact ends before it begins again.
            foreach (var m in messages.OrderBy(m => m.phase == "Exit" ? 0 : 1)) Send(m.self, m.other, m.trigger, m.phase);
        }

        static void MoveBodies(float dt)
        {
            // Parents first, and each moving body from its own pose at the start of the step, so a
            // body under another body moves by its own velocity only, as Unity's bodies do.
            var bodies = Engine.Live<Rigidbody2D>().OrderBy(b => Depth(b.transform)).ToList();
            var start = bodies.Select(b => (b.transform.position, b.transform.rotation)).ToList();
            for (int i = 0; i < bodies.Count; i++)
            {
                Rigidbody2D body = bodies[i];
                Transform t = body.transform;
                if (HeldByParent(body)) continue;

                TargetJoint2D pin = body.GetComponent<TargetJoint2D>();
                if (pin != null && pin.enabled)
                {
                    if (pin.autoConfigureTarget || !pin.hasTarget) pin.target = start[i].position;
                    body.velocity = Vector2.zero;
                    t.position = new Vector3(pin.target.x, pin.target.y, start[i].position.z);
                    continue;
                }

                if (!body.isKinematic)
                {
                    body.velocity += gravity * (body.gravityScale * dt);
                    body.velocity *= 1f / (1f + dt * body.drag);
                    body.angularVelocity *= 1f / (1f + dt * body.angularDrag);
                }
                Vector2 v = body.velocity;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
                if ((body.constraints & RigidbodyConstraints2D.FreezeRotation) != 0) body.angularVelocity = 0f;
                body.velocity = v;

                // A body at rest is left alone, so it still follows a parent that moved.
                if (v != Vector2.zero) t.position = start[i].position + (Vector3)(v * dt);
                if (body.angularVelocity != 0f)
                    t.rotation = Quaternion.AngleAxis(body.angularVelocity * dt, Vector3.forward) * start[i].rotation;
            }
        }

        static int Depth(Transform t)
        {
            int depth = 0;
            for (Transform p = t.parent; p != null; p = p.parent) depth++;
            return depth;
        }

        /// <summary>
        /// A body with an enabled, unbroken FixedJoint2D or HingeJoint2D under another body moves
        /// with that body (its transform follows the parent's) rather than on its own.
        /// </summary>
        static bool HeldByParent(Rigidbody2D body)
        {
            Transform parent = body.transform.parent;
            if (parent == null || parent.GetComponentInParent<Rigidbody2D>() == null) return false;
            foreach (Joint2D joint in body.GetComponents<Joint2D>())
                if (joint.enabled && !(joint is TargetJoint2D) && joint.breakForce > 0f) return true;
            return false;
        }

        static List<Collider2D> LiveColliders() => Engine.Live<Collider2D>().Where(c => c.enabled).ToList();

        static void FindContacts(out Dictionary<(Collider2D, Collider2D), bool> found)
        {
            found = new Dictionary<(Collider2D, Collider2D), bool>();
            List<Collider2D> colliders = LiveColliders();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var shapes = colliders.Select(c => c.WorldShape()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!shapes[i].Overlaps(shapes[j])) continue;
                    Collider2D a = colliders[i], b = colliders[j];
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    found[key] = a.isTrigger || b.isTrigger;
                }
        }

        /// <summary>Sends the message to the collider's object and, when different, to its body's object.</summary>
        static void Send(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self == null || self.gameObject == null) return;
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            object arg = trigger ? other : (object)new Collision2D { collider = other, rigidbody = other.attachedRigidbody };
            self.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject && body.gameObject != null)
                body.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The collider the ray meets first. A zero direction (a tap) answers with the top collider
        /// under the point: the one nearest the camera (smallest z).
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) distance = 0f;
            Collider2D best = null;
            float bestDistance = float.PositiveInfinity, bestZ = float.PositiveInfinity;
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d = c.WorldShape().RayDistance(origin, dir, distance);
                if (d < 0f) continue;
                float z = c.transform.position.z;
                if (d < bestDistance || (d == bestDistance && z < bestZ))
                {
                    best = c;
                    bestDistance = d;
                    bestZ = z;
                }
            }
            return best == null ? default : new RaycastHit2D { collider = best, point = origin + dir * bestDistance };
        }

        /// <summary>Every enabled collider whose shape meets the circle.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            Shape2D circle = Shape2D.Circle(point, radius);
            return LiveColliders()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.WorldShape().Overlaps(circle))
                .ToArray();
        }
    }
}
