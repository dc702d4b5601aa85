/*
 * Adjusts the Universal Render Pipeline's render scale at runtime to keep the frame rate near a
 * target. Start, a coroutine, fetches the active pipeline asset, fixes the limits once through
 * CalcolaLimitiRisoluzione, and marks the component ready after the first frame ends. Update then
 * counts frames, and every intervalloAggiornamento seconds compares the measured fps with
 * fpsDesiderati. When usaLerp is off, a reading below target steps the scale down toward
 * renderScaleMinima and a reading at or above it steps the scale up toward 1. When usaLerp is on,
 * a separate timer eases risoluzioneAttuale toward the full short side and derives the scale from
 * it. The scale is written straight to the shared pipeline asset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class RisoluzioneDinamica : MonoBehaviour
{
    [Header("Impostazioni")]
    [Tooltip("Tempo di attesa prima di iniziare ad aggiustare la risoluzione")]
    public float delay = 1f;
    [Tooltip("Ogni quanti secondi fare un controllo della risoluzione")]
    public float intervalloAggiornamento = 1f;
    [Tooltip("Quanto frame in media vuoi vedere")]
    public float fpsDesiderati = 60f;

    [Tooltip("Variazione in pixel ad ogni aggiustamento della risoluzione")]
    public float stepAggiustamentoRisoluzione = 1;
    [Tooltip("Se il limite della risoluzione minima e' in percentuale " +
        "o in pixel")]
    public bool usaLimiteInPixel;
    [EnableIf("usaLimiteInPixel", false)]
    [RangeStackable(0.01f, 1f)]
    public float renderScaleMinima = 0.5f;
    [Tooltip("La risoluzione minima se si usano non i pixel")]
    [EnableIf("usaLimiteInPixel", true)]
    public int risoluzioneMinima = 400;

    [Tooltip("Se usare o meno il Lerp per aumentare o diminuire " +
        "la risoluzione")]
    public bool usaLerp = true;
    [EnableIf("usaLerp", true)]
    [Tooltip("Ogni quanti secondi aggiornare la risoluzione durante il Lerp")]
    public float intervalloAggiornamentoLerp = 0.01f;
    [EnableIf("usaLerp", true)]
    [Tooltip("Quanto deve durare l'operazione di incremento " +
        "o decremento del renderscale")]
    public float tempoTransizioneLerp = 3f;

    [Header("IGNORARE")]
    [SerializeField]
    private UniversalRenderPipelineAsset impostazioniRenderPipeline;

    [Tooltip("Vedi quanti pixel in altezza stai usando")]
    [ReadOnly]
    public float risoluzioneAttuale;
    [ReadOnly]
    public bool inizializzato;
    [ReadOnly]
    public float fps;
    [Tooltip("Assegnato automaticamente")]
    [ReadOnly]
    public float renderScaleAttuale;
    [ReadOnly]
    public int risoluzioneLatoCorto;

    private float timerAggiornamento = 0;
    private int framePassate = 0;
    private float timerAggiornamentoLerp;
    /// <summary>
    /// Guards CalcolaLimitiRisoluzione so the step change and the height subtraction are applied
    /// once, whichever caller comes first.
    /// </summary>
    private bool limitiCalcolati;

    private IEnumerator Start()
    {
        // With no pipeline set the cast yields null, which is handled below; a pipeline of another
        // type makes the cast throw.
        impostazioniRenderPipeline =
            (UniversalRenderPipelineAsset)GraphicsSettings.
                currentRenderPipeline;
        if (impostazioniRenderPipeline == null)
        {
            Debug.LogError("RisoluzioneDinamica: modificare le impostazioni " +
                "di Render Pipeline per" +
                " usare questo script su qualunque dispositivo");
            // Deactivating the GameObject stops Update for the rest of the session.
            gameObject.SetActive(false);
            yield break;
        }
        CalcolaLimitiRisoluzione();

        timerAggiornamento = intervalloAggiornamento;
        timerAggiornamentoLerp = intervalloAggiornamentoLerp;
        // Starting at the full short side keeps the lerp block idle until risoluzioneAttuale
        // drops, for example through the reset in the low-fps branch.
        risoluzioneAttuale = risoluzioneLatoCorto;
        renderScaleAttuale = impostazioniRenderPipeline.renderScale;

        // inizializzato turns true only after the first frame has finished, so Update skips at
        // least that frame.
        yield return new WaitForEndOfFrame();
        inizializzato = true;
    }

    private void CalcolaLimitiRisoluzione()
    {
        if (limitiCalcolati)
            return;
        limitiCalcolati = true;
        if (usaLimiteInPixel)
        {
            stepAggiustamentoRisoluzione = 20;
            if (renderScaleMinima >= 1)
                Debug.LogError("Il limite della risoluzione minima è troppo " +
                    "alto, ridurlo");
        }
        else
        {
            // Percent mode divides the step by 100, e.g. 1 becomes 0.01 of render scale.
            // The limits are computed once per play session, so the value is divided only once.
            stepAggiustamentoRisoluzione /= 100;
        }

        if (usaLimiteInPixel)
        {
            // Stores the screen height minus the configured pixels, e.g. 1080 - 400 = 680, which
            // the lerp formula and the low-fps reset then use.
            risoluzioneMinima = Screen.height - risoluzioneMinima;
            risoluzioneLatoCorto = Screen.height;
        }
    }

    private void Update()
    {
        // The timer and frame counter also run during the delay and before initialisation, so the
        // first reading after them includes those frames.
        timerAggiornamento -= Time.deltaTime;
        framePassate++;

        if (!inizializzato || delay > 0)
        {
            // delay is counted down in the public field itself, so it stays at 0 or below once the
            // wait is over.
            if (delay > 0)
                delay -= Time.deltaTime;
            return;
        }

        // Easing runs only while risoluzioneAttuale differs from the target side and the scale is
        // still above renderScaleMinima.
        if (usaLerp && risoluzioneAttuale != (usaLimiteInPixel ?
            Screen.height : risoluzioneLatoCorto) &&
            renderScaleAttuale > renderScaleMinima)
        {
            timerAggiornamentoLerp -= Time.deltaTime;
            if (timerAggiornamentoLerp <= 0)
            {
                timerAggiornamentoLerp = intervalloAggiornamentoLerp;
                // t = Time.deltaTime * 20, e.g. 0.0167 * 20 ≈ 0.33, moves about a third of the
                // remaining gap per update.
                risoluzioneAttuale = Mathf.Lerp(risoluzioneAttuale,
                    usaLimiteInPixel ? Screen.height : risoluzioneLatoCorto,
                    Time.deltaTime * 20);
                // Pixel mode example: 680 * 540 / 1080 = 0.34. Otherwise the scale is current
                // value over short side, which stays below 1 while the current value is below the
                // target.
                renderScaleAttuale = usaLimiteInPixel ?
                    (risoluzioneMinima * risoluzioneAttuale) /
                    Screen.height : risoluzioneAttuale / 
                    risoluzioneLatoCorto;
                impostazioniRenderPipeline.renderScale = renderScaleAttuale;
            }
        }
        if (timerAggiornamento <= 0)
        {
            // Divides by the configured interval, not by the time actually elapsed, e.g. 55 frames
            // over a 1 s interval give 55 fps.
            fps = framePassate / intervalloAggiornamento;
            framePassate = 0;
            timerAggiornamento = intervalloAggiornamento;
            if (fps < fpsDesiderati)
            {
                // Reset when below the minimum: pixel mode uses integer division, e.g. (1080 -
                // 680) / 2 = 200; percent mode uses side times minimum scale, e.g. 1080 * 0.5 =
                // 540.
                if (risoluzioneAttuale < risoluzioneMinima)
                {
                    risoluzioneAttuale = usaLimiteInPixel ?
                        (Screen.height - risoluzioneMinima) / 2 :
                        risoluzioneLatoCorto * renderScaleMinima;
                }
                if (renderScaleAttuale > renderScaleMinima)
                {
                    // With usaLerp the delta is 0 and only the write happens; without it there is
                    // no clamp, so 0.52 - 0.05 gives 0.47, below the minimum.
                    renderScaleAttuale -=
                        usaLerp ? 0 : stepAggiustamentoRisoluzione;
                    impostazioniRenderPipeline.renderScale =
                        renderScaleAttuale;
                }
            }
            else
            {
                // Raising needs risoluzioneAttuale below the target side, and that value changes
                // only in the lerp block and the reset above.
                if (risoluzioneAttuale < (usaLimiteInPixel ?
                    Screen.height : risoluzioneLatoCorto))
                {
                    if (renderScaleAttuale < 1)
                    {
                        // No upper clamp: 0.98 + 0.05 gives 1.03.
                        renderScaleAttuale +=
                            usaLerp ? 0 : stepAggiustamentoRisoluzione;
                        impostazioniRenderPipeline.renderScale =
                            renderScaleAttuale;
                    }
                }
            }
        }
    }

    private void OnValidate()
    {
        // Lets an inspector edit during play mode reach CalcolaLimitiRisoluzione, whose guard
        // turns every call after the first into a no-op.
        if (Application.isPlaying)
            CalcolaLimitiRisoluzione();
    }
}
