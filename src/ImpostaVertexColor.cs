/*
 * Paints every vertex of a mesh with one colour, either on Start when onStart is set or whenever
 * Colora is called.
 */
using UnityEngine;

public class ImpostaVertexColor : MonoBehaviour
{
    public MeshFilter meshFilter;
    public Color colore;
    public bool onStart;

    void Start()
    {
        if(onStart) Colora();
    }

    public void Colora()
    {

        if (meshFilter == null) meshFilter = GetComponent<MeshFilter>();

        // Above 1000 vertices an error is only logged; the colouring still goes ahead.
        if(meshFilter.mesh.vertexCount > 1000)
        {
            Debug.LogError("Mesh Troppo grande - Non puoi istanziare");
        }

        // MeshFilter.mesh returns a per-object instance, so the shared mesh asset is left
        // unchanged.
        Mesh mesh = meshFilter.mesh;

        Color[] colors = new Color[mesh.vertexCount];

        for (int i = 0; i < mesh.vertexCount; i++)
        {
            colors[i] = colore;
        }

        mesh.colors = colors;

        //Ridefinizione mesh
        meshFilter.mesh = mesh;
    }


    void Reset()
    {
        // Reset runs when the component is added or reset in the editor, so the colour defaults to
        // magenta.
        colore = Color.magenta; //Colore di errore
    }
}
