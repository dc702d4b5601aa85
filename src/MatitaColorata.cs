using UnityEngine;

public class MatitaColorata : MonoBehaviour
{
    [Header("VALORI: inserire da Inspector")]
    [Header("* Numero matita (posizione nel pennarellone, da sinistra a destra)")]
    public int numeroMatita;
    public float velocitaMovimento;

    [Header("RIFERIMENTI: inserire da Inspector")]
    [Header("* Controller matite")]
    public ControllerMatiteColorate controller;
    public IncavoMatitaColorata incavoDiAppartenenza;
    public MeshRenderer mesh;

    [ReadOnly] public Vector3 posizioneIniziale;

    [ReadOnly] public bool isScambiandoPosto;
                                                                                                         
    void Start()
    {
        // Saved once at Start; the swap duration uses it and RitornaAlPostoOriginale returns to
        // it.
        posizioneIniziale = this.gameObject.transform.position;                            // vettore corrispondente alla posizione iniziale impostabile da Inspector
        isScambiandoPosto = false;                                                         // riferimento per la funzione Update in ControllerMatiteColorate
    }

    public void PrendiMatita()
    {
        // The slot is told to release the pencil as soon as it is picked up; LasciaMatita hands it
        // back to the slot.
        incavoDiAppartenenza.RimuoviMatita();
    }

    public void LasciaMatita()
    {
        incavoDiAppartenenza.InserisciMatita(this);
    }

    public void SetPosizione(Vector3 posizione)
    {
        transform.position = posizione;
    }

    public void Colora(Color colore)
    {
        Debug.Log("Set colore");
        Debug.Log("ColorePenna " + colore);

        // A GameColor component takes priority; otherwise the material tint is set directly, which
        // gives the pencil its own material instance.
        if (GetComponent<GameColor>() != null)
        {
            GetComponent<GameColor>().SetColor(colore);
        }
        else
        {
            mesh.material.color = colore;
        }
        Debug.Log("Matita numero " + numeroMatita + " - Colore: " + colore);                                                        // stampo log di debug
    }
                                                                                        
    public void ScambiaPosto(Vector3 posizione)
    {         

        // The duration comes from the starting x, not the distance to the target; for x = 0 the
        // move is instant, and velocitaMovimento must not be 0.
        LeanTween.move(this.gameObject, posizione, Mathf.Abs(posizioneIniziale.x / velocitaMovimento));                       // utilizzo LeanTween.move per lo spostamento, tweening di un Vector3
                                                                                                                               // la durata del movimento dipende dalla velocità e dalla distanza, deve essere un valore positivo,
                                                                                                                              // per questo ho utilizzato la funzione Absoulte di Mathf
    }

    public void RitornaAlPostoOriginale()                                                                           // riposiziono la matita al posto originale
    {
        LeanTween.move(this.gameObject, posizioneIniziale, Mathf.Abs(posizioneIniziale.x / velocitaMovimento));
    }
}
