using UnityEngine;

/// <summary>
/// One splash of ink: numeroGocce drops from the "Inchiostro" pool burst out from where it is, in
/// its colour, each running off in its own direction; the splash then goes back to its pool.
/// </summary>
public class SpruzzoInchiostro : MonoBehaviour
{
    public int numeroGocce = 5;
    public float dispersione = 0.2f;

    public void Spruzza(Color colore, int layerOrder)
    {
        for (int i = 0; i < numeroGocce; i++)
        {
            GameObject oggetto = MaestroSprite.Instance.pools["Inchiostro"].Istanzia(transform.position);
            if (oggetto == null)
                break;
            GocciaInchiostro goccia = oggetto.GetComponent<GocciaInchiostro>();
            goccia.spruzzo = this;
            goccia.sprite.color = colore;
            goccia.accelerazione = Vector3.zero;
            goccia.Resetta();
            goccia.enabled = true;
            goccia.sprite.transform.rotation = Quaternion.LookRotation(Random.insideUnitCircle.normalized, Vector3.back);
            goccia.Compari(transform.position + (Vector3)(Random.insideUnitCircle * dispersione), layerOrder);
        }
        gameObject.SetActive(false);
    }
}
