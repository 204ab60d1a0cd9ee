// Stands in for Unity's engine API: Camera, colliders, Physics.Raycast and 2D contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// An orthographic camera; aspect follows the screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        /// The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in PlayerLoop.FindAll<Camera>())
                    if (c.en && c.go.activeInHierarchy && c.go.tag == "MainCamera") return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // This stub ignores camera rotation and maps screen x,y linearly onto the orthographic
            // view, while Unity applies the camera's full transform and projection.
            float h = orthographicSize, w = h * aspect;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * w, c.y + (p.y / Screen.height * 2f - 1f) * h, c.z + p.z);
        }

        /// <summary>
        /// Only origin is set, so direction stays the zero vector, unlike Unity, which gives a ray
        /// along the camera's view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)) }; }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// An orthographic ray along +z hits a BoxCollider on a masked layer when its x,y lie in the box's world extents.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (BoxCollider b in PlayerLoop.FindAll<BoxCollider>())
            {
                // The default mask of -1 includes every layer here, whereas Unity's default,
                // Physics.DefaultRaycastLayers, leaves out the Ignore Raycast layer.
                if (!b.en || !b.go.activeInHierarchy || (layerMask & (1 << b.go.layer)) == 0) continue;
                Vector3 c = b.transform.position, s = Vector3.Scale(b.size, b.transform.lossyScale);
                float hx = Math.Abs(s.x) / 2, hy = Math.Abs(s.y) / 2, front = c.z - Math.Abs(s.z) / 2;
                if (Math.Abs(ray.origin.x - c.x) > hx || Math.Abs(ray.origin.y - c.y) > hy) continue;
                float d = Math.Abs(front - ray.origin.z);
                if (d > maxDistance || (hit && d >= hitInfo.distance)) continue;
                hit = true;
                hitInfo = new RaycastHit { collider = b, point = new Vector3(ray.origin.x, ray.origin.y, front), distance = d };
            }
            return hit;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.one; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    /// A contact as seen from one side: gameObject, collider and transform are the other side.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    /// Each physics step: enabled Collider2D pairs on active objects that begin to overlap get OnCollisionEnter2D.
    static class Contacts2D
    {
        static HashSet<long> touching = new HashSet<long>();

        internal static void Step()
        {
            List<Collider2D> cs = new List<Collider2D>();
            List<Rect> boxes = new List<Rect>();
            foreach (Collider2D c in PlayerLoop.FindAll<Collider2D>())
            {
                // Contacts here need no Rigidbody2D and capsules count as boxes, whereas Unity
                // sends OnCollisionEnter2D only when a Rigidbody2D is involved and uses the true
                // capsule shape.
                if (!c.en || !c.go.activeInHierarchy) continue;
                Vector3 p = c.transform.position, ls = c.transform.lossyScale;
                float w = Math.Abs(c.Size.x * ls.x), h = Math.Abs(c.Size.y * ls.y);
                cs.Add(c);
                boxes.Add(new Rect(p.x + c.offset.x - w / 2, p.y + c.offset.y - h / 2, w, h));
            }
            HashSet<long> now = new HashSet<long>();
            List<Collision2D[]> begun = new List<Collision2D[]>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Rect a = boxes[i], b = boxes[j];
                    if (cs[i].go == cs[j].go || a.x >= b.x + b.width || b.x >= a.x + a.width || a.y >= b.y + b.height || b.y >= a.y + a.height) continue;
                    long key = (long)Math.Min(cs[i].id, cs[j].id) << 32 | (uint)Math.Max(cs[i].id, cs[j].id);
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    float x0 = Math.Max(a.x, b.x), x1 = Math.Min(a.x + a.width, b.x + b.width);
                    float y0 = Math.Max(a.y, b.y), y1 = Math.Min(a.y + a.height, b.y + b.height);
                    ContactPoint2D[] pts = { new ContactPoint2D { point = new Vector2((x0 + x1) / 2, (y0 + y1) / 2) } };
                    begun.Add(new[]
                    {
                        new Collision2D { collider = cs[j], otherCollider = cs[i], contacts = pts },
                        new Collision2D { collider = cs[i], otherCollider = cs[j], contacts = pts }
                    });
                }
            touching = now;
            foreach (Collision2D[] pair in begun)
                foreach (Collision2D col in pair) PlayerLoop.Send(col.otherCollider.go, "OnCollisionEnter2D", col);
        }

        internal static void Clear() { touching.Clear(); }
    }
}
