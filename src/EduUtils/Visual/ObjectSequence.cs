using System;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one child of this object at a time: the current child is active, the others are not.
    /// The start index can be set in the scene through currentChildIndex.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        /// <summary>Index of the child shown; set in the scene, it is the child shown at Awake.</summary>
        public uint currentChildIndex;

        private GameObject[] _children;

        /// <summary>The children of this object's transform, in order.</summary>
        public GameObject[] children
        {
            get
            {
                if (_children == null)
                {
                    _children = new GameObject[transform.childCount];
                    for (int i = 0; i < _children.Length; i++)
                        _children[i] = transform.GetChild(i).gameObject;
                }
                return _children;
            }
        }

        /// <summary>Index of the child shown.</summary>
        public uint CurrentChildIndex
        {
            get { return currentChildIndex; }
        }

        /// <summary>The child shown, or null when there are no children.</summary>
        public GameObject CurrentChild
        {
            get
            {
                GameObject[] all = children;
                return currentChildIndex < all.Length ? all[currentChildIndex] : null;
            }
        }

        private void Awake()
        {
            if (children.Length > 0)
                setCurrentChildIndex(currentChildIndex);
        }

        /// <summary>Shows the child at index and hides the others.</summary>
        public void setCurrentChildIndex(int index)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException("index", index, name + " has no child at a negative index.");
            setCurrentChildIndex((uint)index);
        }

        /// <summary>Shows the child at index and hides the others.</summary>
        public void setCurrentChildIndex(uint index)
        {
            GameObject[] all = children;
            if (index >= all.Length)
                throw new ArgumentOutOfRangeException("index", index, name + " has " + all.Length + " children.");

            currentChildIndex = index;
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i] != null)
                    all[i].SetActive(i == index);
            }
        }
    }
}
