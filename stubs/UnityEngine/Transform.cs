// Stand-in for Unity's UnityEngine.Transform and RectTransform: parent, ordered children and local
// position, scale and angles; RectTransform adds sizeDelta and pivot. Rotation is recorded only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform Parent;
        internal List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get => Parent;
            set => SetParent(value);
        }

        public int childCount => Children.Count;

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        /// <summary>
        /// World position: the parent's position plus the local position scaled by the parent's
        /// world scale (rotation is not applied).
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (Parent == null)
                {
                    return localPosition;
                }
                var p = Parent.position;
                var s = Parent.WorldScale();
                return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
            }
            set
            {
                if (Parent == null)
                {
                    localPosition = value;
                    return;
                }
                var p = Parent.position;
                var s = Parent.WorldScale();
                localPosition = new Vector3(Divide(value.x - p.x, s.x), Divide(value.y - p.y, s.y), Divide(value.z - p.z, s.z));
            }
        }

        /// <summary>
        /// Appends this transform to the new parent's children; null detaches it. Local values
        /// are kept.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Parent?.Children.Remove(this);
            Parent = newParent;
            newParent?.Children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (Parent == null)
            {
                return;
            }
            var siblings = Parent.Children;
            siblings.Remove(this);
            siblings.Insert(index < 0 ? 0 : index > siblings.Count ? siblings.Count : index, this);
        }

        internal Vector3 WorldScale()
        {
            var s = localScale;
            for (var p = Parent; p != null; p = p.Parent)
            {
                s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
            }
            return s;
        }

        internal void TakeOver(Transform old)
        {
            Parent = old.Parent;
            if (Parent != null)
            {
                Parent.Children[Parent.Children.IndexOf(old)] = this;
            }
            Children = old.Children;
            foreach (var child in Children)
            {
                child.Parent = this;
            }
            old.Parent = null;
            old.Children = new List<Transform>();
            localPosition = old.localPosition;
            localScale = old.localScale;
            localEulerAngles = old.localEulerAngles;
        }

        private static float Divide(float value, float by)
        {
            return by == 0 ? 0 : value / by;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// 100 x 100 until set, as in Unity.
        /// </summary>
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }
}
