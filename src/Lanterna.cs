using UnityEngine;

public class Lanterna : MonoBehaviour
{
    private bool accesa;
    public GameObject halo;
    public GameObject lucciole;
    public Pendolo lanterna;
    public AudioClip[] suonoVetro;
    private bool canTap;
    void Start()
    {
        SetAccesa(true);
    }

    public void Tocca()
    {
        // The lantern only switches off while the pendulum swings past 30 degrees and only lights
        // again once it is almost still, under 1.5. Taps in between do nothing.
        if (accesa && lanterna.angle > 30f)
            SetAccesa(false);
        else if (!accesa && lanterna.angle < 1.5f)
            SetAccesa(true);

    }

    /// <summary>
    /// suonoVetro needs at least four clips. Index 1 is used for on, 2 for off, 3 plays 0.18 s
    /// later either way, and 0 always plays.
    /// </summary>
    public void SetAccesa(bool valore)
    {
        accesa = valore;
        if (valore)
        {
            halo.SetActive(true);
            lucciole.SetActive(false);
            SFXManager.instance.RitardaSuono(suonoVetro[1], transform.position, 0.00f, true);
            SFXManager.instance.RitardaSuono(suonoVetro[3], transform.position, 0.18f, true);
        }

        else
        {
            halo.SetActive(false);
            lucciole.SetActive(true);
            SFXManager.instance.RitardaSuono(suonoVetro[2], transform.position, 0.00f, true);
            SFXManager.instance.RitardaSuono(suonoVetro[3], transform.position, 0.18f, true);

        }
        SFXManager.instance.RitardaSuono(suonoVetro[0], transform.position, 0.00f, true);
    }
}
