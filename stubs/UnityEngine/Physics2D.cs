// Stand-in for Unity's 2D physics without forces: box and circle colliders in world x/y,
// overlapping pairs get trigger or collision messages with contact normals, a point query and a
// segment raycast. A rotated box is taken as its bounding box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 WorldCenter() { return transform.position; }
        internal virtual bool Contains(Vector2 p) { return false; }
        internal virtual void Bounds(out Vector2 min, out Vector2 max) { min = max = WorldCenter(); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center = Vector2.zero;

        internal override Vector2 WorldCenter() { return transform.TransformPoint(center); }

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < 4; i++)
            {
                Vector2 corner = transform.TransformPoint(center + new Vector2((i & 1) == 0 ? -size.x / 2 : size.x / 2, (i & 2) == 0 ? -size.y / 2 : size.y / 2));
                min = new Vector2(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y));
                max = new Vector2(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y));
            }
        }

        internal override bool Contains(Vector2 p)
        {
            Vector2 min, max;
            Bounds(out min, out max);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public Vector2 center = Vector2.zero;

        internal override Vector2 WorldCenter() { return transform.TransformPoint(center); }

        internal float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            float r = WorldRadius();
            min = WorldCenter() - new Vector2(r, r);
            max = WorldCenter() + new Vector2(r, r);
        }

        internal override bool Contains(Vector2 p) { return (p - WorldCenter()).sqrMagnitude <= WorldRadius() * WorldRadius(); }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
        public Collider2D collider;
        public Collider2D otherCollider;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>
    /// Unity's RaycastHit2D converts implicitly to bool (true when a collider was hit); this stub
    /// struct has no such conversion, so a miss shows only as a null collider.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float fraction;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (Collider2D c in Engine.SceneComponents<Collider2D>())
            {
                if (c.enabled) all.Add(c);
            }
            return all;
        }

        // One step: each overlapping pair new since the last step gets OnTriggerEnter2D (if either is
        // a trigger) or OnCollisionEnter2D, an old one OnCollisionStay2D, a parted one OnCollisionExit2D.
        internal static void Step()
        {
            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject) continue;
                    Vector2 normal;
                    // Any two overlapping enabled colliders on different objects are paired in
                    // this stub, while Unity reports contacts and triggers only when at least one
                    // collider of the pair is attached to a Rigidbody2D.
                    if (!Overlap(a, b, out normal)) continue;
                    var pair = (a, b);
                    now.Add(pair);
                    bool fresh = !contacts.Contains(pair);
                    if (a.isTrigger || b.isTrigger)
                    {
                        // A continuing trigger overlap gets no message here, and the exit loop
                        // below skips trigger pairs, so OnTriggerStay2D and OnTriggerExit2D are
                        // never sent in this stub, unlike Unity, which sends both.
                        if (!fresh) continue;
                        Deliver(a, "OnTriggerEnter2D", b);
                        Deliver(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        string message = fresh ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        Deliver(a, message, MakeCollision(a, b, normal));
                        Deliver(b, message, MakeCollision(b, a, -normal));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts)
            {
                if (now.Contains((a, b)) || a.isTrigger || b.isTrigger) continue;
                Deliver(a, "OnCollisionExit2D", MakeCollision(a, b, Vector2.zero));
                Deliver(b, "OnCollisionExit2D", MakeCollision(b, a, Vector2.zero));
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static Collision2D MakeCollision(Collider2D self, Collider2D other, Vector2 normal)
        {
            ContactPoint2D contact = new ContactPoint2D();
            // The contact point is the midpoint of the two collider centers, not a point where the
            // shapes touch as Unity reports it.
            contact.point = (self.WorldCenter() + other.WorldCenter()) / 2f;
            contact.normal = normal;
            contact.collider = self;
            contact.otherCollider = other;
            Collision2D collision = new Collision2D();
            collision.collider = other;
            collision.contacts = new[] { contact };
            return collision;
        }

        static void Deliver(Collider2D to, string message, object arg)
        {
            foreach (Component c in to.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, message, arg);
            }
        }

        // normal: the unit direction that pushes a out of b.
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal)
        {
            normal = Vector2.zero;
            CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
            if (ca != null && cb != null)
            {
                Vector2 d = ca.WorldCenter() - cb.WorldCenter();
                float r = ca.WorldRadius() + cb.WorldRadius();
                if (d.sqrMagnitude > r * r) return false;
                normal = d.normalized;
                return true;
            }
            if (ca != null || cb != null)
            {
                CircleCollider2D circle = ca ?? cb;
                Collider2D box = ca != null ? b : a;
                Vector2 min, max;
                box.Bounds(out min, out max);
                Vector2 c = circle.WorldCenter();
                Vector2 closest = new Vector2(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y));
                if ((c - closest).sqrMagnitude > circle.WorldRadius() * circle.WorldRadius()) return false;
                Vector2 outOfBox = (c - closest).sqrMagnitude > 1e-12f ? (c - closest).normalized : BoxNormal(c, min, max);
                normal = ca != null ? outOfBox : -outOfBox;
                return true;
            }
            Vector2 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            if (amax.x < bmin.x || bmax.x < amin.x || amax.y < bmin.y || bmax.y < amin.y) return false;
            float overlapX = Math.Min(amax.x, bmax.x) - Math.Max(amin.x, bmin.x);
            float overlapY = Math.Min(amax.y, bmax.y) - Math.Max(amin.y, bmin.y);
            Vector2 d2 = a.WorldCenter() - b.WorldCenter();
            normal = overlapX < overlapY ? new Vector2(Mathf.Sign(d2.x), 0) : new Vector2(0, Mathf.Sign(d2.y));
            return true;
        }

        // For a point inside a box: out through the nearest side.
        static Vector2 BoxNormal(Vector2 p, Vector2 min, Vector2 max)
        {
            float left = p.x - min.x, right = max.x - p.x, bottom = p.y - min.y, top = max.y - p.y;
            float least = Math.Min(Math.Min(left, right), Math.Min(bottom, top));
            if (least == left) return new Vector2(-1, 0);
            if (least == right) return new Vector2(1, 0);
            return least == bottom ? new Vector2(0, -1) : new Vector2(0, 1);
        }

        // With a zero direction this is a point query: the collider under the point, the one made
        // last where several overlap (it is drawn on top). Otherwise the nearest hit along the ray.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            if (direction.sqrMagnitude < 1e-12f)
            {
                RaycastHit2D hit = new RaycastHit2D();
                long newest = -1;
                foreach (Collider2D c in Colliders())
                {
                    if (c.Contains(origin) && c.gameObject.order > newest)
                    {
                        newest = c.gameObject.order;
                        hit.collider = c;
                        hit.point = origin;
                    }
                }
                return hit;
            }
            RaycastHit2D[] hits = RaycastAll(origin, direction, float.PositiveInfinity);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        // Every collider that the segment from origin along direction for distance touches, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 dir = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders())
            {
                float t;
                if (!Enter(c, origin, dir, out t) || t > distance) continue;
                RaycastHit2D hit = new RaycastHit2D();
                hit.collider = c;
                hit.point = origin + dir * t;
                hit.fraction = float.IsInfinity(distance) ? t : t / distance;
                hits.Add(hit);
            }
            hits.Sort((x, y) => x.fraction.CompareTo(y.fraction));
            return hits.ToArray();
        }

        static bool Enter(Collider2D c, Vector2 o, Vector2 d, out float t)
        {
            t = 0;
            if (c.Contains(o)) return true;
            CircleCollider2D circle = c as CircleCollider2D;
            if (circle != null)
            {
                Vector2 m = o - circle.WorldCenter();
                float r = circle.WorldRadius();
                float b = Vector2.Dot(m, d), cc = m.sqrMagnitude - r * r;
                float disc = b * b - cc;
                if (disc < 0) return false;
                t = -b - (float)Math.Sqrt(disc);
                return t >= 0;
            }
            Vector2 min, max;
            c.Bounds(out min, out max);
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oo = axis == 0 ? o.x : o.y, dd = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                if (Math.Abs(dd) < 1e-9f)
                {
                    if (oo < lo || oo > hi) return false;
                    continue;
                }
                float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            t = tmin;
            return tmin <= tmax;
        }
    }
}
