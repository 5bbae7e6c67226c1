// Stand-in for Unity's Transform (UnityEngine), written for this project: parent/children and position, rotation and scale math.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform engParent;
        internal readonly List<Transform> engChildren = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return engParent == null ? localPos : engParent.TransformPoint(localPos); }
            set { localPos = engParent == null ? value : engParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return engParent == null ? localRot : engParent.rotation * localRot; }
            set { localRot = engParent == null ? value : Quaternion.Inverse(engParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// A per-axis product of the ancestors' scales that ignores rotation; Unity's lossyScale
        /// also accounts for the skew that rotated, non-uniformly scaled parents give a child, so
        /// the two differ in that case.
        /// </summary>
        public Vector3 lossyScale { get { return engParent == null ? localScl : Vector3.Scale(engParent.lossyScale, localScl); } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform parent { get { return engParent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.engParent != null) t = t.engParent; return t; } }
        public int childCount { get { return engChildren.Count; } }
        public Transform GetChild(int index) { return engChildren[index]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == engParent) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            Engine.Reparent(this, parent);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.SyncTree(engGo);
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, worldUp);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
