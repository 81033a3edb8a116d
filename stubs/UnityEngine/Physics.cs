// Stand-in for the Unity engine: plain 2D physics with boxes. Bodies fall and move by their velocity,
// land on colliders that have no body (the ground), and report collisions, trigger overlaps and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;

        /// <summary>The default force mode: mass 1 over one 0.02 s physics step.</summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        internal int id = ++Physics2D.lastId;

        internal Vector2 Min => (Vector2)transform.position - size / 2;
        internal Vector2 Max => (Vector2)transform.position + size / 2;
    }

    /// <summary>The 3D collider, here only the flag that lets a button take touches.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        /// <summary>
        /// Unity's RaycastHit2D also carries distance, normal and fraction, and it converts to
        /// bool. This stub holds only the collider and the point.
        /// </summary>
        public Vector2 point;
    }

    public static class LayerMask
    {
        /// <summary>The project's layer names; the launcher adds its own, as the project settings would.</summary>
        public static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public static int NameToLayer(string name) => Array.IndexOf(names, name);
    }

    public static class Physics2D
    {
        /// <summary>
        /// Unity exposes Physics2D.gravity as a settable Vector2 that defaults to (0, -9.81). This
        /// stub has a fixed float for the y axis only.
        /// </summary>
        public const float gravity = -9.81f;
        /// <summary>The default material's friction, which slows a body that rests on the ground.</summary>
        const float friction = 0.4f;
        internal static int lastId;
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        static HashSet<(int, int)> overlaps = new HashSet<(int, int)>();

        static List<Collider2D> Colliders() => Engine.Objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        static bool Overlap(Collider2D a, Collider2D b) =>
            a.Min.x < b.Max.x && a.Max.x > b.Min.x && a.Min.y < b.Max.y && a.Max.y > b.Min.y;

        static (int, int) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            // Only colliders without a Rigidbody2D act as ground here, so two bodies pass through
            // each other. In Unity, two dynamic bodies collide.
            List<Collider2D> ground = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            HashSet<(int, int)> touching = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                if (body.destroyed) continue;
                if (!body.isKinematic) body.velocity.y += gravity * body.gravityScale * dt;
                Vector3 before = body.transform.position;
                body.transform.position = before + (Vector3)(body.velocity * dt);
                Collider2D solid = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger && !c.destroyed);
                if (body.isKinematic || solid == null) continue;
                foreach (Collider2D g in ground)
                {
                    if (!Overlap(solid, g)) continue;
                    Vector3 p = body.transform.position;
                    float sideways = Math.Min(solid.Max.x - g.Min.x, g.Max.x - solid.Min.x);
                    bool landing = before.y - solid.size.y / 2 >= g.Max.y - 0.05f || g.Max.y - solid.Min.y < sideways;
                    if (landing)
                    {
                        p.y += g.Max.y - solid.Min.y;
                        if (body.velocity.y < 0) body.velocity.y = 0;
                        float slow = Math.Min(Math.Abs(body.velocity.x), friction * -gravity * body.gravityScale * dt);
                        body.velocity.x -= Math.Sign(body.velocity.x) * slow;
                    }
                    else
                    {
                        p.x += solid.transform.position.x < g.transform.position.x ? g.Min.x - solid.Max.x : g.Max.x - solid.Min.x;
                        body.velocity.x = 0;
                    }
                    body.transform.position = p;
                    touching.Add(Key(solid, g));
                    if (contacts.Contains(Key(solid, g))) continue;
                    // Here a body's first landing on a collider stops its sideways motion
                    // outright. Unity instead lets friction slow it.
                    if (landing) body.velocity.x = 0;
                    entered.Add((solid, g));
                }
            }
            contacts = touching;
            // Only the Enter messages are sent, for both collisions and triggers. Unity also sends
            // the Stay and Exit messages.
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Engine.Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                Engine.Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
            }

            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> met = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D t in colliders.Where(c => c.isTrigger))
                foreach (Collider2D c in colliders)
                {
                    if (c.gameObject == t.gameObject || !Overlap(t, c)) continue;
                    if (t.GetComponent<Rigidbody2D>() == null && c.GetComponent<Rigidbody2D>() == null) continue;
                    if (now.Add(Key(t, c)) && !overlaps.Contains(Key(t, c))) met.Add((t, c));
                }
            overlaps = now;
            foreach ((Collider2D a, Collider2D b) in met)
            {
                Engine.Message(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Message(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        /// <summary>The nearest collider of the masked layers along the ray, triggers included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = len > 0 ? direction / len : Vector2.zero;
            RaycastHit2D hit = new RaycastHit2D();
            float best = distance;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float near = 0, far = distance;
                if (!Slab(origin.x, d.x, c.Min.x, c.Max.x, ref near, ref far)) continue;
                if (!Slab(origin.y, d.y, c.Min.y, c.Max.y, ref near, ref far)) continue;
                if (near > best || hit.collider != null && near == best) continue;
                best = near;
                hit.collider = c;
                hit.point = origin + d * near;
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
