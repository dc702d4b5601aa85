// Stand-in for SplineMesh's SplineSmoother: on Rebuild, sets each node's direction handle from its neighbours so the curves join smoothly.
using UnityEngine;

namespace SplineMesh
{
    public class SplineSmoother : MonoBehaviour
    {
        // Catmull-Rom tangents: (next - previous) / 2 inside, the adjacent edge at the ends; the handle sits a third of the tangent ahead.
        public void Rebuild()
        {
            var spline = GetComponent<Spline>();
            if (spline == null) return;
            var nodes = spline.nodes;
            int n = nodes.Count;
            var handles = new Vector3[n];
            for (int i = 0; i < n; i++)
            {
                Vector3 previous = nodes[i > 0 ? i - 1 : i].Position;
                Vector3 next = nodes[i < n - 1 ? i + 1 : i].Position;
                Vector3 tangent = i > 0 && i < n - 1 ? (next - previous) / 2f : next - previous;
                handles[i] = nodes[i].Position + tangent / 3f;
            }
            for (int i = 0; i < n; i++) nodes[i].Direction = handles[i];
        }
    }
}
