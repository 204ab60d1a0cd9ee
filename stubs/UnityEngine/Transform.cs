// Stands in for Unity's engine API: Transform and RectTransform (local values composed through the parents).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform p;
        [NonSerialized] internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return p == null ? lp : p.TransformPoint(lp); }
            set { lp = p == null ? value : p.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

        public Vector3 TransformPoint(Vector3 v)
        {
            Vector3 w = lp + lr * Vector3.Scale(ls, v);
            return p == null ? w : p.TransformPoint(w);
        }
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            if (p != null) v = p.InverseTransformPoint(v);
            return Div(Quaternion.Inverse(lr) * (v - lp), ls);
        }
        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public Transform parent { get { return p; } set { SetParent(value, true); } }
        public Transform root { get { return p == null ? this : p.root; } }
        public int childCount { get { return kids.Count; } }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 wp = position, sc = lossyScale;
            Quaternion wr = rotation;
            if (p != null) p.kids.Remove(this);
            p = parent;
            if (p != null) p.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p == null ? sc : Div(sc, p.lossyScale);
            }
            if (PlayerLoop.building == 0) PlayerLoop.Sync(go);
        }

        /// The child at that sibling index; throws when out of range.
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= kids.Count) throw new UnityException("Transform child out of bounds");
            return kids[index];
        }

        /// <summary>
        /// A root transform gives 0 in this stub, whereas Unity gives its index among the scene's
        /// root objects.
        /// </summary>
        public int GetSiblingIndex() { return p == null ? 0 : p.kids.IndexOf(this); }

        /// Moves in local space, along the rotated axes.
        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    /// A Transform for UI; anchoredPosition is the x,y of localPosition (centred anchors).
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get { return lp; }
            set { lp = new Vector3(value.x, value.y, lp.z); }
        }
    }
}
