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



    /// <summary>
    /// Set when the sticker is on its own colour's wall.
    /// </summary>
    public bool isCorrect;
    /// <summary>
    /// The wall the sticker is on now, as the index of that side in the cube's facceCubo.
    /// </summary>
    public int indiceInMuro;

    /// <summary>
    /// Finds the wall the sticker is on from where it sits in the cube (its farthest coordinate
    /// from the centre), and whether that is its colour's: the walls in the order yellow, orange,
    /// red, white, green, blue.
    /// </summary>
    public void CheckIsCorrect()
    {
        Rubik rubik = GetComponentInParent<Rubik>();
        Vector3 p = rubik.containerCubo.InverseTransformPoint(transform.position);
        Direzione lato;
        if (Mathf.Abs(p.x) >= Mathf.Abs(p.y) && Mathf.Abs(p.x) >= Mathf.Abs(p.z))
            lato = p.x > 0 ? Direzione.Right : Direzione.Left;
        else if (Mathf.Abs(p.y) >= Mathf.Abs(p.z))
            lato = p.y > 0 ? Direzione.Up : Direzione.Down;
        else
            lato = p.z > 0 ? Direzione.Front : Direzione.Back;
        indiceInMuro = Array.FindIndex(rubik.facceCubo, faccia => faccia.direzione == lato);
        isCorrect = indiceInMuro == Array.IndexOf(new[] { ColoreRubik.Giallo, ColoreRubik.Arancione, ColoreRubik.Rosso, ColoreRubik.Bianco, ColoreRubik.Verde, ColoreRubik.Blu }, colore);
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
