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
    }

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
