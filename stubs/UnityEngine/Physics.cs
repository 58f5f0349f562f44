// Stand-in for the Unity engine (UnityEngine): plain 2D physics without motion. Bodies, colliders
// and joints hold their settings; raycasts test boxes and circles; contacts come from the host.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class PhysicsMaterial2D : Object
    {
        public PhysicsMaterial2D(string name)
        {
            this.name = name;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public PhysicsMaterial2D sharedMaterial;

        /// <summary>A force over one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force)
        {
            // Changes velocity at once, whereas Unity gathers forces and applies them during the
            // next physics step.
            velocity += force * (0.02f / mass);
        }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>Distance along the ray to this collider, or -1 when it is missed.</summary>
        internal virtual float Hit(Vector2 origin, Vector2 dir, float distance)
        {
            return -1;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override float Hit(Vector2 origin, Vector2 dir, float distance)
        {
            // Ignores rotation, and offset is not scaled by localScale, unlike Unity, which
            // rotates and scales the box with its transform.
            Vector2 c = (Vector2)transform.position + offset;
            Vector2 half = new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) / 2;
            float tMin = 0, tMax = distance;
            float[] o = { origin.x, origin.y }, d = { dir.x, dir.y }, lo = { c.x - half.x, c.y - half.y }, hi = { c.x + half.x, c.y + half.y };
            for (int k = 0; k < 2; k++)
            {
                if (Math.Abs(d[k]) < 1e-6f)
                {
                    if (o[k] < lo[k] || o[k] > hi[k])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            return tMin <= tMax ? tMin : -1;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Hit(Vector2 origin, Vector2 dir, float distance)
        {
            // Radius and centre ignore localScale and any offset, unlike Unity, which scales the
            // radius with the transform.
            Vector2 m = origin - (Vector2)transform.position;
            float b = m.x * dir.x + m.y * dir.y, c = m.x * m.x + m.y * m.y - radius * radius;
            if (c <= 0)
            {
                return 0;
            }
            float disc = b * b - c;
            float t = disc < 0 || b > 0 ? -1 : -b - (float)Math.Sqrt(disc);
            return t <= distance ? t : -1;
        }
    }

    public struct JointAngleLimits2D
    {
        public float min;
        public float max;
    }

    public class Joint2D : Behaviour
    {
    }

    public class HingeJoint2D : Joint2D
    {
        public bool useLimits;
        public JointAngleLimits2D limits;
    }

    public class DistanceJoint2D : Joint2D
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
        public bool autoConfigureDistance = true;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Vector2 relativeVelocity { get; }

        public Collision2D(GameObject other, Vector2 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    /// <summary>
    /// Lacks Unity's implicit conversion to bool, so a hit must be tested through collider, which
    /// stays null on a miss.
    /// </summary>
    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;
    }

    public static class LayerMask
    {
        /// <summary>The project's named layers.</summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "Wall": return 8;
                default: return -1;
            }
        }
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider on a masked layer that the ray crosses; a miss has point (0,0).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float t = c.Hit(origin, dir, distance);
                if (t >= 0 && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { point = origin + dir * t, collider = c };
                }
            }
            return best;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }
    }
}
