// Stand-in for Unity's Transform and RectTransform: a parent chain where world = the parent's
// translation, rotation and scale applied to the local values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>Keeps the world position, rotation and scale, as the engine does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent.children.Add(this);
            }
            position = worldPosition;
            rotation = worldRotation;
            localScale = ReferenceEquals(newParent, null) ? worldScale : Divide(worldScale, newParent.lossyScale);
        }

        public Vector3 position
        {
            get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = ReferenceEquals(parentTransform, null) ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentTransform, null) ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        internal Vector3 lossyScale
        {
            get { return ReferenceEquals(parentTransform, null) ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return ReferenceEquals(parentTransform, null) ? inParent : parentTransform.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = ReferenceEquals(parentTransform, null) ? point : parentTransform.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotation) * (inParent - localPosition), localScale);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
            {
                child.parent = null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; }
        /// <summary>
        /// Both are plain stored values in this stub; in Unity, setting anchoredPosition moves the
        /// transform, and rect follows from anchors, size and parent.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
    }
}
