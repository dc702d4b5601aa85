// Stand-in for SplineMesh's Spline component (with the shape2D of the game's version): nodes joined by cubic Bézier curves, positions by distance along them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SplineMesh
{
    public class Spline : MonoBehaviour
    {
        public List<SplineNode> nodes = new List<SplineNode>();
        public Shape2D shape2D;

        List<CubicBezierCurve> curves = new List<CubicBezierCurve>();
        SplineNode[] known = Array.Empty<SplineNode>();
        float length;
        bool dirty;

        public float Length { get { Refresh(); return length; } }

        public void AddNode(SplineNode node)
        {
            nodes.Add(node);
            dirty = true;
        }

        public void RemoveNode(SplineNode node)
        {
            if (nodes.Remove(node)) dirty = true;
        }

        // In the nodes' space, as they are stored; d is clamped to [0, Length].
        public Vector3 GetPositionAtDistance(float d)
        {
            Refresh();
            if (nodes.Count == 0) return Vector3.zero;
            if (curves.Count == 0) return nodes[0].Position;
            foreach (var curve in curves)
            {
                if (d <= curve.Length) return curve.GetLocationAtDistance(d);
                d -= curve.Length;
            }
            return nodes[nodes.Count - 1].Position;
        }

        internal void Invalidate() => dirty = true;

        // The curves are rebuilt when a node moved or the nodes list no longer matches the one they came from (the game may replace or edit it directly).
        internal void Refresh()
        {
            bool changed = dirty || known.Length != nodes.Count;
            for (int i = 0; !changed && i < known.Length; i++) changed = known[i] != nodes[i];
            if (!changed) return;

            foreach (var node in known) if (node.owner == this) node.owner = null;
            known = nodes.ToArray();
            curves.Clear();
            length = 0f;
            for (int i = 0; i < known.Length; i++)
            {
                known[i].owner = this;
                known[i].distance = length;
                if (i + 1 < known.Length)
                {
                    var curve = new CubicBezierCurve(known[i], known[i + 1]);
                    curves.Add(curve);
                    length += curve.Length;
                }
            }
            dirty = false;
        }
    }
}
