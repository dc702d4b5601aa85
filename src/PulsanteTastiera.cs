/*
 * Animates a 3D keyboard key and reports its letter. Premi plays a random press sound, then runs a
 * one-second eased tween that sinks the key mesh from local y 0 to -3 and shifts its emission from
 * white to blue. Only when that tween completes does it hand the letter, a volume and the pitch
 * spread to the Tastiera. Lascia plays the release sound and runs the same animation backwards
 * without notifying the keyboard.
 */
using UnityEngine;

public class PulsanteTastiera : MonoBehaviour
{
    public string lettera;
    public Tastiera tastiera;
    private bool isPressing;
    public GameObject pulsante; // Riferimento all'oggetto del pulsante
    public float modificatoreVolume; // Modificatore del volume del suono
    public float velocitaPressione;
    public AnimationCurve curvaPressione;
    public float velocitaLascia;
    public AnimationCurve curvaLascia;
    public float randomPitch;
    public AudioClip[] suonoPremuto;
    public AudioClip[] suonoLasciato;

    public void Premi(Tocco tocco)
    {
        isPressing = true;
        AudioManager.Instance.Play(suonoPremuto, 1f, randomPitch);
        float Incidenza = 0f; // Variabile condivisa
        Color nuovoColore = Color.blue; // Colore iniziale

        LeanTween.value(0f, 1f, 1f)
            .setEase(curvaPressione)
            .setOnUpdate((float val) =>
            {
                Incidenza = val; // Aggiorna Incidenza in base a val
                // The curve reshapes val, so at an eased val of 0.5 the key sits at y = -1.5 with
                // emission (0.5, 0.5, 1); x and z are read back each frame and left unchanged.
                pulsante.transform.localPosition = Vector3.Lerp(
                    new Vector3(pulsante.transform.localPosition.x, 0f, pulsante.transform.localPosition.z),
                    new Vector3(pulsante.transform.localPosition.x, -3f, pulsante.transform.localPosition.z),
                    Incidenza
                );
                nuovoColore = Color.Lerp(Color.white, Color.blue, Incidenza);

                // Applica il colore al MaterialPropertyBlock e al mesh
                MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
                propertyBlock.SetColor("_EmissionColor", nuovoColore);
                // A property block sets the emission on this renderer only, so other keys sharing
                // the material keep their own colour.
                pulsante.GetComponent<MeshRenderer>().SetPropertyBlock(propertyBlock);
            })
            .setOnComplete(() =>
            {
                // The key event fires about a second after the touch, once the sink finishes;
                // volume is the listener volume plus modificatoreVolume, e.g. 1 + (-0.2) = 0.8,
                // with no clamping here.
                tastiera.tastoPremuto(lettera, AudioListener.volume + modificatoreVolume, randomPitch);
            });


    }

    public void Lascia(Tocco tocco)
    {
        isPressing = false;
        AudioManager.Instance.Play(suonoLasciato, 1f, randomPitch);
        float Incidenza = 0f; // Variabile condivisa
        Color nuovoColore = Color.white; // Colore iniziale

        // Runs 1 to 0, so the same lerps raise the key back to y 0 and fade it to white.
        LeanTween.value(1f, 0f, 1f)
            .setEase(curvaLascia)
            .setOnUpdate((float val) =>
            {
                Incidenza = val; // Aggiorna Incidenza in base a val
                pulsante.transform.localPosition = Vector3.Lerp(
                    new Vector3(pulsante.transform.localPosition.x, 0f, pulsante.transform.localPosition.z),
                    new Vector3(pulsante.transform.localPosition.x, -3f, pulsante.transform.localPosition.z),
                    Incidenza
                );
                nuovoColore = Color.Lerp(Color.white, Color.blue, Incidenza);

                // Applica il colore al MaterialPropertyBlock e al mesh
                MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
                propertyBlock.SetColor("_EmissionColor", nuovoColore);
                pulsante.GetComponent<MeshRenderer>().SetPropertyBlock(propertyBlock);
            });
    }
}
