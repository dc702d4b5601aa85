/*
 * Moves the object back and forth between its starting local position and posFinale.
 */
using UnityEngine;

public class RiflessoAcqua : MonoBehaviour
{

    private Vector3 posIniziale;
    public Vector3 posFinale;
    public float velocita;

    // Start is called before the first frame update
    private void Start()
    {
        posIniziale = transform.localPosition;
    }

    private void Update()
    {
        Anima();
    }

    private void Anima()
    {
        // The sine is remapped from -1..1 to 0..1, so the lerp spans the whole path.
        float movimentoAcqua = Mathf.Sin(Time.time * velocita) * 0.5f + 0.5f;
        transform.localPosition = Vector3.Lerp(posIniziale, posFinale, movimentoAcqua);
    }
}
