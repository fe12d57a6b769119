// Stand-in for Unity's 2D physics: box and polygon colliders compared by the boxes around them, and
// OnCollisionEnter2D sent to both objects when two boxes begin to overlap.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>The box around the collider, relative to its object's position.</summary>
        internal virtual void Box(out Vector2 min, out Vector2 max)
        {
            min = max = new Vector2(0, 0);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Box(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(-size.x / 2, -size.y / 2);
            max = new Vector2(size.x / 2, size.y / 2);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override void Box(out Vector2 min, out Vector2 max)
        {
            min = max = points.Length == 0 ? new Vector2(0, 0) : points[0];
            foreach (Vector2 q in points)
            {
                min = new Vector2(Math.Min(min.x, q.x), Math.Min(min.y, q.y));
                max = new Vector2(Math.Max(max.x, q.x), Math.Max(max.y, q.y));
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
