/*
 * Turns a mesh into a 2D extrusion profile. Positions, UVs and normals are copied into new arrays,
 * then each mesh vertex, in mesh order, becomes one profile vertex: its x and y become the point,
 * its normal's x and y become the normal, and its UV x becomes the u coordinate. Z values, UV y
 * and triangles are dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity;
using SplineMesh;

/// <summary>
/// Classe che converte le mesh in delle shape per il plugin SplineMesh
/// </summary>
public static class ConverterMeshToShape
{
    public static List<ExtrusionSegment.Vertex> ConvertiMesh(Mesh mesh)
    {
        Vector3[] v = mesh.vertices;
        Vector2[] vUVs = mesh.uv;
        Vector3[] vNormals = mesh.normals;

        Vector3[] shapedVertices = new Vector3[v.Length];

        for (int i = 0; i < v.Length; i++)
        {
            shapedVertices[i].x = v[i].x;
            shapedVertices[i].y = v[i].y;
            shapedVertices[i].z = v[i].z;
        }

        Vector2[] shapedUVs = new Vector2[vUVs.Length];

        for (int i = 0; i < vUVs.Length; i++)
        {
            shapedUVs[i].x = vUVs[i].x;
            shapedUVs[i].y = vUVs[i].y;
        }

        Vector3[] shapedNormals = new Vector3[vNormals.Length];
        for (int i = 0; i < vNormals.Length; i++)
        {
            shapedNormals[i].x = vNormals[i].x;
            shapedNormals[i].y = vNormals[i].y;
            shapedNormals[i].z = vNormals[i].z;
        }

        List<ExtrusionSegment.Vertex> shapeVertexList = new List<ExtrusionSegment.Vertex>();
        // UVs and normals are read at each vertex's index, so the mesh needs both. A vertex
        // (1,2,3) with normal (0,1,0) and UV (0.25,0.75) gives point (1,2), normal (0,1) and u
        // 0.25.
        for (int i = 0; i < shapedVertices.Length; i++)
        {
            ExtrusionSegment.Vertex shapeVertex = new ExtrusionSegment.Vertex();
            shapeVertex.point = new Vector2(shapedVertices[i].x, shapedVertices[i].y);
            shapeVertex.normal = new(shapedNormals[i].x, shapedNormals[i].y);
            shapeVertex.uCoord = shapedUVs[i].x;
            shapeVertexList.Add(shapeVertex);
        }

        return shapeVertexList;
    }
}
