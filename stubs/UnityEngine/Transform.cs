// Stand-in for the Unity engine's Transform: own code, written from the calls that src/ makes.
// Local position, rotation and scale under a parent; world values are worked out through the chain.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        // Raised on every change of the local values, so that a collider knows when its world box
        // must be worked out again.
        internal int stamp;
        static int lastStamp;

        void Touch() { stamp = ++lastStamp; }
        internal static int LastStamp { get { return lastStamp; } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; Touch(); } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; Touch(); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; Touch(); } }

        // The latest change on the way up to the root.
        internal int ChainStamp
        {
            get
            {
                int s = stamp;
                for (Transform t = parentRef; t != null; t = t.parentRef)
                    if (t.stamp > s) s = t.stamp;
                return s;
            }
        }

        public Transform parent { get { return parentRef; } }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentRef != null) t = t.parentRef;
                return t;
            }
        }

        // Host: sets the parent and keeps the local values.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = newParent;
            Touch();
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.isPrefab) World.MarkPrefab(gameObject);
            }
            // Only position and rotation are kept; local scale is left as it was, where Unity also
            // adjusts it to keep the world scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 position
        {
            get { return parentRef == null ? localPos : parentRef.TransformPoint(localPos); }
            set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentRef == null ? localRot : parentRef.rotation * localRot; }
            set { localRotation = parentRef == null ? value : parentRef.rotation.Inverse() * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get { return parentRef == null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = localPos + localRot * Vector3.Scale(localScl, position);
            return parentRef == null ? p : parentRef.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = parentRef == null ? position : parentRef.InverseTransformPoint(position);
            p = localRot.Inverse() * (p - localPos);
            return new Vector3(Div(p.x, localScl.x), Div(p.y, localScl.y), Div(p.z, localScl.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return rotation.Inverse() * direction; }

        // Rotates in local space.
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void Rotate(Vector3 eulers) { localRotation = (localRot * Quaternion.Euler(eulers)).Normalized(); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
        }
    }
}
