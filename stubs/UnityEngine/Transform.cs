// Stand-in for the Unity engine (UnityEngine): transforms with parents. Headless; see README.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }
        public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 _inParent = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
            return mParent == null ? _inParent : mParent.TransformPoint(_inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 _inParent = mParent == null ? p : mParent.InverseTransformPoint(p);
            Vector3 _v = Quaternion.Inverse(mLocalRotation) * (_inParent - mLocalPosition);
            return new Vector3(_v.x / mLocalScale.x, _v.y / mLocalScale.y, _v.z / mLocalScale.z);
        }

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// The stub does not check whether p is this transform or one of its descendants, whereas
        /// Unity refuses such a parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 _pos = position, _scale = lossyScale;
            Quaternion _rot = rotation;
            Engine.SceneData _scene = gameObject.SceneData;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = p;
            if (p != null) p.mChildren.Add(this);
            else gameObject.mScene = _scene;
            if (worldPositionStays)
            {
                position = _pos;
                rotation = _rot;
                Vector3 _ps = p == null ? Vector3.one : p.lossyScale;
                mLocalScale = new Vector3(_scale.x / _ps.x, _scale.y / _ps.y, _scale.z / _ps.z);
            }
            if (p != null && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }

        /// <summary>Hands parent, children and local values over to a replacement (AddComponent&lt;RectTransform&gt;).</summary>
        internal void MoveTo(Transform t)
        {
            t.mLocalPosition = mLocalPosition; t.mLocalRotation = mLocalRotation; t.mLocalScale = mLocalScale;
            t.mParent = mParent;
            if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(this)] = t;
            foreach (Transform c in mChildren) { c.mParent = t; t.mChildren.Add(c); }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
    }
}
