// Stand-in for the game engine: Transform hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1, 1, 1);

        internal Transform() { }

        internal void CopyLocal(Transform o) { localPos = o.localPos; localRot = o.localRot; localScl = o.localScl; }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentT == null) return localScl;
                var p = parentT.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentT == null) return localPos;
                var s = parentT.lossyScale;
                return parentT.position + parentT.rotation * new Vector3(localPos.x * s.x, localPos.y * s.y, localPos.z * s.z);
            }
            set
            {
                if (parentT == null) { localPos = value; return; }
                var s = parentT.lossyScale;
                var v = parentT.rotation.Inverse() * (value - parentT.position);
                localPos = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Quaternion rotation
        {
            get => parentT == null ? localRot : Quaternion.Mul(parentT.rotation, localRot);
            set => localRot = parentT == null ? value : Quaternion.Mul(parentT.rotation.Inverse(), value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Transform parent { get => parentT; set => SetParent(value); }

        public void SetParent(Transform parent)
        {
            if (parent == parentT) return;
            for (var p = parent; p != null; p = p.parentT) if (p == this) return;
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            if (parentT != null) Engine.RemoveRef(parentT.children, this);
            parentT = parent;
            parent?.children.Add(this);
            position = pos;
            rotation = rot;
            if (parent != null)
            {
                var ps = parent.lossyScale;
                localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
                if (parent.gameObject.asset) Engine.MakeAsset(gameObject);
            }
            else localScl = scl;
            Engine.Sync(gameObject);
        }

        public Transform root
        {
            get { var t = this; while (t.parentT != null) t = t.parentT; return t; }
        }

        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, whereas Unity
        /// throws its own exception for a child index out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                var next = (Transform)null;
                foreach (var c in t.children) if (!c.destroyed && c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    /// <summary>
    /// Carries no anchors, pivot or size, unlike Unity's RectTransform, and only stands in for the
    /// type that GameObject.Attach swaps into the Transform's place.
    /// </summary>
    public class RectTransform : Transform
    {
        internal RectTransform() { }
    }
}
