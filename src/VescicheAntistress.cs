using System;
using UnityEngine;

public class VescicheAntistress : MonoBehaviour {
    
    public SkinnedMeshRenderer mesh;
    public float deformazione;
    
    public Vector3 posizioneFaccia;
    public float gonfiaturaMassima;

    /// <summary>
    /// The blisters' own material, whose colour and touch effect are set from the controller.
    /// </summary>
    [HideInInspector] public Material material;

    private void Start() {
        material = mesh.material;
    }

    /// <summary>
    /// Fades the blisters to the colour in durata seconds.
    /// </summary>
    public void AnimaColore(Color colore, float durata) {
        LorrariaTween.Colore(gameObject, material, colore, durata);
    }

    
    /// <summary>
    /// Prints the blend shape name at the index of the first vertex equal to posizioneFaccia; exact
    /// float equality, so a near match prints nothing.
    /// </summary>
    public void CalcolaPosizioneFaccia() {
		var verts = new Vector3[mesh.sharedMesh.vertices.Length];
	    mesh.sharedMesh.vertices.CopyTo(verts, 0);
	    for (var i = 0; i < verts.Length; i++) {
		    // Vertex index is used as a blend shape index; it throws if the match lies past the
		    // blend shape count.
		    if (verts[i] == posizioneFaccia) { print("Posizione nome faccia: " + mesh.sharedMesh.GetBlendShapeName(i)); break; }
	    }
    }
    
    /// <summary>
    /// Reading material creates a per-renderer material instance, so other bubbles keep their
    /// color.
    /// </summary>
    public void CambiaColore(Color colore) {
	    mesh.material.color = colore;
    }
}
