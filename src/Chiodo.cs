/*
 * A nail that sinks one step per hammer blow, copying rotation and scale from the posizioni
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chiodo : MonoBehaviour
{
    [SerializeField]
    [Range(0, 4)]
    public int stato = 0;
    [SerializeField]
    public Transform mesh;
    [SerializeField]
    public Transform[] posizioni;
    [SerializeField]
    public SphereCollider colliderSfera;
    [SerializeField]
    public MeshRenderer meshRenderer;
    [SerializeField]
    public Color coloreChiodoConficcato;
    [SerializeField]
    public bool conficcato;
    [ButtonInspector]
    [SerializeField]
    private bool inspector_bottone_12;

    /// <summary>
    /// Returns false while advancing; once stato reaches the last index, the next blow disables the
    /// collider, recolours it and returns true. With five posizioni, four blows advance it and the
    /// fifth drives it in.
    /// </summary>
    public bool Martellata()
    {
        if (stato >= posizioni.Length - 1)
        {
            colliderSfera.enabled = false;
            meshRenderer.material.color = coloreChiodoConficcato;
            conficcato = true;
            return true;
        }
        else
        {
            stato++;
            mesh.rotation = posizioni[stato].rotation;
            transform.localScale = posizioni[stato].localScale;




            return false;
        }

    }


}
