// Stand-in for SplineMesh's SplineNode (with the Normal and Distance of the game's version): position, direction handle, normal and roll of a node.
using System;
using UnityEngine;

namespace SplineMesh
{
    [Serializable]
    public class SplineNode
    {
        Vector3 position, direction;
        // The spline whose curves last took this node in; it keeps the node's distance.
        internal Spline owner;
        internal float distance;

        public SplineNode(Vector3 position, Vector3 direction)
        {
            this.position = position;
            this.direction = direction;
        }

        public Vector3 Position
        {
            get => position;
            set { position = value; if (owner != null) owner.Invalidate(); }
        }

        // A point, not a vector: the Bézier control point leaving this node.
        public Vector3 Direction
        {
            get => direction;
            set { direction = value; if (owner != null) owner.Invalidate(); }
        }

        public Vector3 Normal { get; set; } = Vector3.up;
        public float Roll { get; set; }

        // Distance along the spline from its first node to this one.
        public float Distance
        {
            get { if (owner != null) owner.Refresh(); return distance; }
        }
    }
}
