// Stand-in for Unity's Transform: the object tree (parent, children, FindChild) and positions without scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                if (gameObject.activeInHierarchy) Engine.AwakeHierarchy(gameObject);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// Matches only a direct child by exact name and returns the first in the children list;
        /// unlike Unity's Find, a name containing '/' is not followed as a path down to deeper
        /// descendants.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform t in children) if (t && t.name == name) return t;
            return null;
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        internal IEnumerable<Transform> Descendants()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform d in c.Descendants()) yield return d;
        }
    }
}
