// Stand-in for the Unity engine: 2D colliders, bodies and queries. No gravity and no collision
// response; the trigger messages come from the player loop (Engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Collider2D : Behaviour {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1f, 1f);

        Vector2 Center => (Vector2)transform.position + offset;
        Vector2 Half => new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)) * 0.5f;

        internal bool Overlaps(BoxCollider2D other) {
            var d = Center - other.Center;
            return Math.Abs(d.x) < Half.x + other.Half.x && Math.Abs(d.y) < Half.y + other.Half.y;
        }

        internal float Distance(Vector2 point) {
            var d = point - Center;
            float dx = Math.Max(Math.Abs(d.x) - Half.x, 0f), dy = Math.Max(Math.Abs(d.y) - Half.y, 0f);
            return MathF.Sqrt(dx * dx + dy * dy);
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float mass = 1f;
        public bool simulated = true;

        /// <summary>A force acts for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public struct LayerMask {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(pair); else ignored.Remove(pair);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        /// <summary>An enabled collider on a layer of the mask whose box comes within the radius, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Engine.objects
            .Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
            .SelectMany(o => o.components.OfType<BoxCollider2D>())
            .FirstOrDefault(c => c.enabled && c.Distance(point) <= radius);
    }
}
