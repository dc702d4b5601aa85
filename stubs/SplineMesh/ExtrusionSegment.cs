// Stand-in for SplineMesh's ExtrusionSegment: only its Vertex (a profile point with its normal and U coordinate) is used.
using System;
using UnityEngine;

namespace SplineMesh
{
    public class ExtrusionSegment : MonoBehaviour
    {
        [Serializable]
        public class Vertex
        {
            public Vector2 point;
            public Vector2 normal;
            public float uCoord;
        }
    }
}
