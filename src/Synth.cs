/*
 * Mixes four speakers from a pointer. Each frame a short downward ray looks for a key tagged
 * Synth, the first letter of its name picks the speaker to fade up, and every speaker not hit that
 * frame fades down. Four rectangles show the levels through their x scale.
 */
using UnityEngine;
using UnityEngine.UI;
public class Synth : MonoBehaviour
{
    /// <summary>
    /// volume mirrors the speaker volumes, and wantedVolume marks the speaker hit this frame and is
    /// cleared each Update. speaker and rettangoli need at least four entries.
    /// </summary>
    float[] volume = new float[] { 0, 0, 0, 0 };
    float[] wantedVolume = new float[] { 0, 0, 0, 0 };
    public float velocitaFadeOut;
    public float velocitaFadeIn;
    public float velocitaFadeOutRettangoli;
    public float velocitaFadeInRettangoli;
    public AudioSource[] speaker;
    public Transform pointer;
    public RectTransform[] rettangoli;

    void Start()
    {
        // Start overwrites any Inspector values with 0.2. The rates are per-frame lerp factors,
        // e.g. a fade from 1 toward 0 gives 0.8, then 0.64.
        velocitaFadeInRettangoli = .2f;
        velocitaFadeOutRettangoli = .2f;
        velocitaFadeIn = .2f;
        velocitaFadeOut = .2f;
    }
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(pointer.position, Vector3.down, out hit, 0.5f))
        {
            if (hit.collider.CompareTag("Synth"))
            {
                if (hit.collider.name[0] == 'C')
                {
                    volume[0] = speaker[0].volume = Mathf.Lerp(speaker[0].volume, 1, velocitaFadeIn);
                    wantedVolume[0] = 1;
                }
                else if (hit.collider.name[0] == 'S')
                {
                    volume[1] = speaker[1].volume = Mathf.Lerp(speaker[1].volume, 1, velocitaFadeIn);
                    wantedVolume[1] = 1;
                }
                else if (hit.collider.name[0] == 'H')
                {
                    volume[2] = speaker[2].volume = Mathf.Lerp(speaker[2].volume, 1, velocitaFadeIn);
                    wantedVolume[2] = 1;
                }
                else if (hit.collider.name[0] == 'B')
                {
                    volume[3] = speaker[3].volume = Mathf.Lerp(speaker[3].volume, 1, velocitaFadeIn);
                    wantedVolume[3] = 1;
                }
            }
        }
        // A hit speaker has already moved toward 1 above, so it is pulled up twice this frame.
        volume[0] = speaker[0].volume = Mathf.Lerp(speaker[0].volume, wantedVolume[0], velocitaFadeOut);
        volume[1] = speaker[1].volume = Mathf.Lerp(speaker[1].volume, wantedVolume[1], velocitaFadeOut);
        volume[2] = speaker[2].volume = Mathf.Lerp(speaker[2].volume, wantedVolume[2], velocitaFadeOut);
        volume[3] = speaker[3].volume = Mathf.Lerp(speaker[3].volume, wantedVolume[3], velocitaFadeOut);
        for (int i = 0; i < volume.Length; i++)
        {
            if (wantedVolume[i] == 1)
            {
                rettangoli[i].localScale = new Vector3(Mathf.Lerp(rettangoli[i].localScale.x, .5f, velocitaFadeInRettangoli), rettangoli[i].localScale.y, rettangoli[i].localScale.z);
                // Any value below 0.5 snaps to 0.5 after one lerp, so a wanted rectangle jumps to
                // full width at once, e.g. 0.1 lerps to 0.18 and is then set to 0.5.
                if (rettangoli[i].localScale.x < 0.499999f)
                    rettangoli[i].localScale = new Vector3(.5f, rettangoli[i].localScale.y, rettangoli[i].localScale.z);
            }
            else
            {
                rettangoli[i].localScale = new Vector3(Mathf.Lerp(rettangoli[i].localScale.x, volume[i] / 2, velocitaFadeOutRettangoli), rettangoli[i].localScale.y, rettangoli[i].localScale.z);
                // Otherwise the rectangle follows half the speaker volume and is set to 0 once its
                // x scale drops below 0.05.
                if (rettangoli[i].localScale.x - .05f < 0)
                    rettangoli[i].localScale = new Vector3(0, rettangoli[i].localScale.y, rettangoli[i].localScale.z);
            }
            wantedVolume[i] = 0;
        }

    }
}
