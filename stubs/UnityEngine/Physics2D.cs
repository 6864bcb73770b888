// Part of a stand-in for the Unity engine, not the engine: plain 2D physics with axis-aligned boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A set of layers as bits; layer names come from a fixed table.</summary>
    public struct LayerMask
    {
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Platforms";
            names[9] = "Player1";
            names[10] = "Player2";
            names[11] = "Enemy";
            names[12] = "Bullet";
        }

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

        /// <summary>The layer number of a name, or -1 when no layer has it.</summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    /// <summary>Which colliders a query returns.</summary>
    public struct ContactFilter2D
    {
        public LayerMask layerMask;
        public bool useLayerMask;
        public bool useTriggers;
    }

    /// <summary>What a ray or line met; true when it met something.</summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    /// <summary>A 2D collider: an axis-aligned box around transform.position + offset (no scale, no rotation).</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal virtual Vector2 Size => Vector2.zero;
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal Vector2 Min => Center - Size / 2f;
        internal Vector2 Max => Center + Size / 2f;

        /// <summary>True when the two boxes overlap by more than touching.</summary>
        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            Vector2 a = Min;
            Vector2 b = Max;
            return a.x < max.x && min.x < b.x && a.y < max.y && min.y < b.y;
        }
    }

    /// <summary>A box collider of the given size, (1, 1) by default.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size => size;
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2,
    }

    /// <summary>A 2D body: keeps a velocity and moves its transform by it in Physics2D.Simulate.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public bool simulated = true;
    }

    /// <summary>Queries over the live colliders, and the step that moves bodies and sends trigger messages.</summary>
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>Pairs of colliders that overlapped at the end of the last step (one of them a trigger).</summary>
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Colliders on active objects whose component is enabled.</summary>
        static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c.enabled)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        /// <summary>Colliders touching the box between the two corners; fills results and returns how many.</summary>
        public static int OverlapArea(Vector2 pointA, Vector2 pointB, ContactFilter2D contactFilter, Collider2D[] results)
        {
            var min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
            var max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
            int count = 0;
            foreach (Collider2D c in LiveColliders())
            {
                if (count == results.Length)
                {
                    break;
                }
                if (c.isTrigger && !contactFilter.useTriggers)
                {
                    continue;
                }
                if (contactFilter.useLayerMask && !InMask(c, contactFilter.layerMask))
                {
                    continue;
                }
                if (c.Overlaps(min, max))
                {
                    results[count++] = c;
                }
            }
            return count;
        }

        /// <summary>The nearest collider on the ray within distance. Triggers are hit, as with Unity's
        /// default Physics2D.queriesHitTriggers = true; a ray starting inside a box hits it at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, direction.normalized * distance, layerMask);
        }

        /// <summary>The nearest collider on the line from start to end (triggers hit too, as in Raycast).</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return Cast(start, end - start, layerMask);
        }

        /// <summary>Nearest box met by the segment origin .. origin + delta.</summary>
        static RaycastHit2D Cast(Vector2 origin, Vector2 delta, int layerMask)
        {
            var hit = new RaycastHit2D();
            float best = float.PositiveInfinity;
            foreach (Collider2D c in LiveColliders())
            {
                if (!InMask(c, layerMask))
                {
                    continue;
                }
                float t = SegmentEntry(origin, delta, c.Min, c.Max);
                if (t < best)
                {
                    best = t;
                    hit.collider = c;
                    hit.point = origin + delta * t;
                    hit.distance = delta.magnitude * t;
                }
            }
            return hit;
        }

        /// <summary>The fraction 0..1 of the segment where it enters the box, or +infinity if it misses.</summary>
        static float SegmentEntry(Vector2 origin, Vector2 delta, Vector2 min, Vector2 max)
        {
            float enter = 0f;
            float exit = 1f;
            if (!Slab(origin.x, delta.x, min.x, max.x, ref enter, ref exit) ||
                !Slab(origin.y, delta.y, min.y, max.y, ref enter, ref exit))
            {
                return float.PositiveInfinity;
            }
            return enter;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d;
            float t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>One physics step: gravity, moving bodies, landing on colliders, then OnTriggerEnter2D
        /// for trigger pairs that started to overlap. Called by Engine.Step after FixedUpdate.</summary>
        public static bool Simulate(float step)
        {
            List<Collider2D> colliders = LiveColliders();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.simulated || body.bodyType == RigidbodyType2D.Static)
                {
                    continue;
                }
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    body.velocity += gravity * body.gravityScale * step;
                }
                Vector2 move = body.velocity * step;
                if (body.bodyType == RigidbodyType2D.Dynamic && move.y < 0f)
                {
                    move.y = Land(body, colliders, move);
                }
                body.transform.position += new Vector3(move.x, move.y, 0f);
            }
            SendTriggers(LiveColliders());
            return true;
        }

        /// <summary>The vertical move of a falling body, cut short (and its fall stopped) when one of its solid
        /// colliders would pass the top of another solid collider it lies over.</summary>
        static float Land(Rigidbody2D body, List<Collider2D> colliders, Vector2 move)
        {
            float dy = move.y;
            bool landed = false;
            foreach (Collider2D own in colliders)
            {
                if (own.isTrigger || own.attachedRigidbody != body)
                {
                    continue;
                }
                Vector2 min = own.Min + new Vector2(move.x, 0f);
                Vector2 max = own.Max + new Vector2(move.x, 0f);
                foreach (Collider2D other in colliders)
                {
                    if (other.isTrigger || other.attachedRigidbody == body)
                    {
                        continue;
                    }
                    Vector2 oMin = other.Min;
                    Vector2 oMax = other.Max;
                    if (min.x >= oMax.x || oMin.x >= max.x)
                    {
                        continue;
                    }
                    float gap = oMax.y - min.y;
                    // At or above the top now (a small tolerance keeps a resting body resting), below it after the move.
                    if (gap <= 1E-04f && gap > dy)
                    {
                        dy = Math.Min(gap, 0f);
                        landed = true;
                    }
                }
            }
            if (landed)
            {
                body.velocity = new Vector2(body.velocity.x, 0f);
            }
            return dy;
        }

        static void SendTriggers(List<Collider2D> colliders)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            var started = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider2D a = colliders[i];
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    Rigidbody2D bodyA = a.attachedRigidbody;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    // Neither has a body (both null), or both belong to the same body.
                    if (bodyA == bodyB || !a.Overlaps(b.Min, b.Max))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                    {
                        started.Add((a, b));
                    }
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in started)
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
        }
    }
}
