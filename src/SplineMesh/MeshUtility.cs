/*
 * Helpers for mesh data: GetReversedTriangles returns a copy of a mesh's triangle indices with
 * flipped winding, and Update refills a target mesh, taking from a source mesh anything not
 * supplied.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SplineMesh {
    public class MeshUtility {
        /// <summary>
        /// Swaps the second and third index of each triple, so triangle (0, 1, 2) becomes (0, 2, 1)
        /// and faces the other way.
        /// </summary>
        public static int[] GetReversedTriangles(Mesh mesh) {
            int[] triangles = new int[mesh.triangles.Length];
            for( int i = 0; i < mesh.triangles.Length; i += 3) {
                triangles[i] = mesh.triangles[i];
                triangles[i + 1] = mesh.triangles[i + 2];
                triangles[i + 2] = mesh.triangles[i + 1];
            }
            return triangles;
        }

        public static void Update(Mesh mesh, Mesh source, IEnumerable<int> triangles = null, IEnumerable<Vector3> vertices = null, IEnumerable<Vector3> normals = null, IEnumerable<Vector2> uv = null, IEnumerable<Vector2> uv2 = null, IEnumerable<Vector2> uv3 = null, IEnumerable<Vector2> uv4 = null, IEnumerable<Vector2> uv5 = null, IEnumerable<Vector2> uv6 = null, IEnumerable<Vector2> uv7 = null, IEnumerable<Vector2> uv8 = null) {
            // Clearing first drops the old triangles, so a smaller vertex array cannot leave stale
            // indices.
            mesh.Clear();
            mesh.vertices = vertices != null ? vertices.ToArray() : source.vertices;
            mesh.normals = normals != null ? normals.ToArray() : source.normals;
            // Triangles are set after vertices because Unity checks their indices against the
            // vertex count.
            mesh.triangles = triangles != null ? triangles.ToArray() : source.triangles;
            mesh.uv = uv != null ? uv.ToArray() : source.uv;
            mesh.uv2 = uv2 != null ? uv2.ToArray() : source.uv2;
            mesh.uv3 = uv3 != null ? uv3.ToArray() : source.uv3;
            mesh.uv4 = uv4 != null ? uv4.ToArray() : source.uv4;
            mesh.RecalculateBounds();
        }
    }
}
