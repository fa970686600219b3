// Stand-in for UnityEngine.Transform: a local pose under a parent, with world pose derived through the chain.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up_;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Transform parent
        {
            get => up_;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Adopt(value);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                Engine.Refresh(gameObject);
            }
        }
        internal void Adopt(Transform p)
        {
            up_?.children.Remove(this);
            up_ = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Multiplies scales axis by axis and ignores the child's rotation. With a rotated child
        /// under a parent scaled unevenly, this, and TransformPoint built on it, can differ from
        /// Unity's lossyScale, which reflects the skew.
        /// </summary>
        internal Vector3 lossyScale => up_ == null ? localScale : Vector3.Scale(up_.lossyScale, localScale);
        public Vector3 position
        {
            get => up_ == null ? localPosition : up_.TransformPoint(localPosition);
            set => localPosition = up_ == null ? value : up_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => up_ == null ? localRotation : up_.rotation * localRotation;
            set => localRotation = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        internal Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);
        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }
}
