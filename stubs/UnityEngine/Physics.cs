// Stand-in for the Unity engine: trigger colliders and the 2D point test, with only the members
// that src/ and the start call. Bounds come from world position and scale; rotation is ignored.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        internal abstract Vector3 Extents { get; }

        internal bool Overlaps(Collider other)
        {
            var sphere = this as SphereCollider;
            var otherSphere = other as SphereCollider;
            if (sphere != null && otherSphere != null)
                return Vector3.Distance(transform.position, other.transform.position) < sphere.WorldRadius + otherSphere.WorldRadius;
            if (sphere != null || otherSphere != null)
            {
                SphereCollider s = sphere ?? otherSphere;
                Collider box = sphere != null ? other : this;
                Vector3 c = s.transform.position, b = box.transform.position, e = box.Extents;
                var nearest = new Vector3(Math.Clamp(c.x, b.x - e.x, b.x + e.x), Math.Clamp(c.y, b.y - e.y, b.y + e.y), Math.Clamp(c.z, b.z - e.z, b.z + e.z));
                return Vector3.Distance(c, nearest) < s.WorldRadius;
            }
            Vector3 p = transform.position, q = other.transform.position, ep = Extents, eq = other.Extents;
            return Math.Abs(p.x - q.x) < ep.x + eq.x && Math.Abs(p.y - q.y) < ep.y + eq.y && Math.Abs(p.z - q.z) < ep.z + eq.z;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override Vector3 Extents { get { return new Vector3(WorldRadius, WorldRadius, WorldRadius); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
            }
        }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// With a zero direction, a point test: the box collider under origin on a layer in
        /// layerMask, the one nearest the camera first.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Direction and distance are ignored here, so any call is a point test at origin,
            // unlike Unity, which casts along the direction for the given distance.
            BoxCollider2D hit = Engine.Live()
                .Where(g => (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<BoxCollider2D>())
                .Where(c => Contains(c, origin))
                .OrderBy(c => c.transform.position.z)
                .FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }

        static bool Contains(BoxCollider2D box, Vector2 point)
        {
            Vector3 p = box.transform.position, s = box.transform.lossyScale;
            return Math.Abs(point.x - p.x) <= Math.Abs(box.size.x * s.x) / 2 && Math.Abs(point.y - p.y) <= Math.Abs(box.size.y * s.y) / 2;
        }
    }
}
