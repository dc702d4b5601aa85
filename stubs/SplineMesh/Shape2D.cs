// Stand-in for the extrusion profile of the game's version of SplineMesh (SplineExtrusion.shape, Spline.shape2D): its 2D points.
using System;
using UnityEngine;

namespace SplineMesh
{
    [Serializable]
    public class Shape2D
    {
        public Vector2[] points = new Vector2[0];
    }
}
