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

    private void OnCollisionEnter(Collision collisione)
    {
    }

    public void RompiPalla(bool attaccata = false)
    {
    }
}
