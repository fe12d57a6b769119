// Stand-in for Unity's 2D physics: box and polygon colliders compared by the boxes around them, and
// OnCollisionEnter2D sent to both objects when two boxes begin to overlap.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Min { get { return transform.position; } }
        internal virtual Vector2 Max { get { return transform.position; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Min { get { Vector2 p = transform.position; return new Vector2(p.x - size.x / 2, p.y - size.y / 2); } }
        internal override Vector2 Max { get { Vector2 p = transform.position; return new Vector2(p.x + size.x / 2, p.y + size.y / 2); } }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Vector2 Min
        {
            get
            {
                Vector2 p = transform.position;
                float x = float.MaxValue, y = float.MaxValue;
                foreach (Vector2 q in points) { x = Math.Min(x, q.x); y = Math.Min(y, q.y); }
                return points.Length == 0 ? p : new Vector2(p.x + x, p.y + y);
            }
        }

        internal override Vector2 Max
        {
            get
            {
                Vector2 p = transform.position;
                float x = float.MinValue, y = float.MinValue;
                foreach (Vector2 q in points) { x = Math.Max(x, q.x); y = Math.Max(y, q.y); }
                return points.Length == 0 ? p : new Vector2(p.x + x, p.y + y);
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
