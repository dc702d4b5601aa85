using UnityEngine;

/// <summary>
/// The beard's shaving and the foam's bubbles.
/// </summary>
public partial class ControllerBarba
{
    /// <summary>
    /// Shaves the beard hair the razor touched: it leaves the face.
    /// </summary>
    public void RadiBarba(GameObject pelo)
    {
        pelo.SetActive(false);
        peliRasati.Add(pelo);
    }

    /// <summary>The hairs shaved since the last Resetta, which brings them back.</summary>
    readonly System.Collections.Generic.List<GameObject> peliRasati = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// With the face covered in foam (four blobs or more) the foam's bubbles show.
    /// </summary>
    void Bolle()
    {
        foreach (Bolle bolle in containerSchiumaDaBarba.GetComponentsInChildren<Bolle>())
            foreach (GameObject bolla in bolle.bolle)
                bolla.SetActive(true);
    }
}
