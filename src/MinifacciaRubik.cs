using System;
using System.Linq;
using UnityEngine;

public class MinifacciaRubik : MonoBehaviour
{
    public ColoreRubik colore;
    public Direzione direzione;                                                                 // variabile per capire la posizione iniziale del colore
    public Transform pernoRotazioneTransformUp;
    public Transform pernoRotazioneTransformRight;
    public Transform cubettoParente;
    public BoxCollider myCollider;
    [ButtonInspector]                        // variabile che uso per controllare i comandi causa superposizione di collider e confusione
    public bool bottone_GetDirezione;
    Color[] coloriAssociati;
    Vector3[] direzioniVettoriali;

    public Direzione GetDirezione()
    {
        try
        {
            // Direction index is the position of the matching vector in direzioniVettoriali; exact
            // float equality usually requires axis-aligned local positions.
            return (Direzione)Array.IndexOf(direzioniVettoriali, direzioniVettoriali.Where(x => VettoriUguali(x, transform.localPosition.normalized)).First());
        }
        catch (Exception)
        {
            // An unmatched position or an unfilled array falls back to frontale.
            return Direzione.Front;
        }
    }

    bool VettoriUguali(Vector3 uno, Vector3 due)
    {

        return uno.x == due.x && uno.y == due.y && uno.z == due.z;
    }



    public void AllargaCollider()
    {
    }

    public void RiduciCollider()
    {
    }

    private void Reset()
    {
        // Slightly under unit size, likely to keep neighbouring faces from overlapping.
        transform.localScale = new Vector3(1, 1, 1) * 0.99f;
    }
}
