using UnityEngine;

public class IncavoMatitaColorata : MonoBehaviour
{
    public int posizioneIncavo;
    public ControllerMatiteColorate controller;
    public MatitaColorata matitaDiAppartenenza;
    public MatitaColorata matitaSopraInQuestoMomento;
    [ReadOnly] public bool isMuovendo = false;
    
    
    
    /// <summary>
    /// Compares only X and Z, so a pencil above or below the slot still counts as inside when
    /// within 0.01 units.
    /// </summary>
    public bool IsMatitaInIncavo()
    {
        return Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(matitaDiAppartenenza.transform.position.x, matitaDiAppartenenza.transform.position.z)) < 0.01f;
    }
    
    /// <summary>
    /// Does nothing when the slot has no pencil assigned.
    /// </summary>
    public void MuoviMatita(Vector3 posizione) {
        if (matitaDiAppartenenza != null)
        {
            matitaDiAppartenenza.SetPosizione(posizione);
        }
    }
    
    /// <summary>
    /// The pencil has been picked up: the slot stops pulling it back until one is inserted again.
    /// </summary>
    public void RimuoviMatita()
    {
        isMuovendo = true;
    }

    /// <summary>
    /// The pencil becomes this slot's own, and the slot pulls it in.
    /// </summary>
    public void InserisciMatita(MatitaColorata matita)
    {
        matitaDiAppartenenza = matita;
        matita.incavoDiAppartenenza = this;
        isMuovendo = false;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position,0.01f);
    }
}
