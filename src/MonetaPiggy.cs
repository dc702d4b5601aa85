/*
 * Switches a coin's mesh and collider to the chosen denomination and, when the coin is taken,
 * removes its colliders and plays a sound.
 */
using UnityEngine.Events;
using UnityEngine;

public class MonetaPiggy : MonoBehaviour
{
    public enum TipoMoneta { DueEuro, UnEuro, CinquantaCent, VentiCent, DieciCent };

    [OnValueChanged("CambiaMoneta")]
    public TipoMoneta tipoMoneta;
    [Header("MODELLI")]
    public Mesh[] modelliMonete;
    public MeshFilter meshFilter;
    public MeshCollider meshCollider;
    public MeshCollider meshColliderBlocker;

    private void CambiaMoneta()
    {
        // The enum order must match modelliMonete: VentiCent (3) picks the fourth mesh.
        meshFilter.mesh = modelliMonete[(int)tipoMoneta];
        meshCollider.sharedMesh = meshFilter.mesh;
    }

    public void Disattiva()
    {
        if(meshCollider)
            Destroy(meshCollider);
        if(meshColliderBlocker)
            Destroy(meshColliderBlocker);
        MusicBox.instance.Suona("Moneta", true, 0.5f);
    }
}
