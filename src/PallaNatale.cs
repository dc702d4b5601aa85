using UnityEngine;


public class PallaNatale : MonoBehaviour
{
    public float sogliaRottura;
    public float velocitaEsplosionePezzi;
    public AudioClip suonoPallaRotta;
    public GameObject pallaIntera;
    public GameObject pallaSpezzata;
    public Rigidbody[] pezziPallaRotta;

    /// <summary>
    /// Public flag that other scripts can read or set; it starts false, meaning the ornament is
    /// intact.
    /// </summary>
    public bool isRotta = false;

    public Rigidbody rigidbodyComp;

    /// <summary>
    /// A bauble that hits something faster than sogliaRottura breaks.
    /// </summary>
    private void OnCollisionEnter(Collision collisione)
    {
        if (!isRotta && collisione.relativeVelocity.magnitude > sogliaRottura)
            RompiPalla();
    }

    /// <summary>
    /// The whole bauble gives way to its pieces, which fly apart at velocitaEsplosionePezzi.
    /// </summary>
    public void RompiPalla(bool attaccata = false)
    {
        isRotta = true;
        pallaIntera.SetActive(false);
        pallaSpezzata.SetActive(true);
        foreach (Rigidbody pezzo in pezziPallaRotta)
            pezzo.AddForce(Random.onUnitSphere * velocitaEsplosionePezzi, ForceMode.VelocityChange);
        AudioManager.Instance.Play(suonoPallaRotta);
    }

    /// <summary>
    /// Lets the bauble go from the hold that keeps it in the air: it falls.
    /// </summary>
    public void StaccaDallAnelloDiRilascio()
    {
        rigidbodyComp.isKinematic = false;
        rigidbodyComp.useGravity = true;
    }
}
