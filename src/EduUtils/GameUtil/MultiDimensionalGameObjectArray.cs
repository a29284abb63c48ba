using System;
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// One row of GameObjects, so that an array of these can be edited as a 2D array in a scene.
    /// </summary>
    [Serializable]
    public class MultiDimensionalGameObjectArray
    {
        public GameObject[] elements;

        public GameObject this[int index]
        {
            get { return elements[index]; }
        }
    }
}
