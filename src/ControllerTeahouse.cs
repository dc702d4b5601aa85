/*
 * Turns touch callbacks on a teahouse scene into animation, sound and changes to the time of day.
 * Update clamps the sky trigger's rotation, turns its movement into steps of oraDelGiorno while
 * the sky is held, and sets the music's volume and pitch from the day phase. Every frame Applica
 * then pushes the hour into scriptCicloGiornoNotte. The teapot handlers tween the teapot, show or
 * hide the pouring stream, fill the cup and move the two walls around the touch. Flags such as
 * teieraInMano, isMangiandoMochi and isCambiandoMochi keep a new touch from starting an action
 * while one is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Update also runs in the editor, so moving the oraDelGiorno slider outside play mode is applied
/// at once.
/// </summary>
[ExecuteInEditMode]
public class ControllerTeahouse : MonoBehaviour
{
    public CicloGiornoNotte scriptCicloGiornoNotte;
    [Range(0f, 24f)]
    public float oraDelGiorno;
    public float velocitaCicloGiornoNotte;
    public Material materialeMontagna;
    [Space]
    [HeaderStackable]
    [SerializeField] private bool inspector_header_18;
    [Range(0.0f, 1f)]
    public float riempimentoTazza;
    public Transform posizioneRiempimentoMinimo;
    public Transform posizioneRiempimentoMassimo;
    public Transform liquidoInTazza;
    public Pendolo pendoloTazza;
	public AudioClip[] suoniSipping;
    /// <summary>
    /// Set but never read in this class.
    /// </summary>
    bool canUseTazza = true;

    [Space]
    [HeaderStackable]
    [SerializeField] private bool inspector_header_122;
    public bool teieraInMano = false;
    public float potenzaSorso;
    public float velocitaRiempimentoTazza;
    public Transform teiera;
    public Transform posizioneBassaTeieraInMano;
    public Transform posizioneAltaTeieraInMano;
    public GameObject triggerTeieraInMano;
    public LineRenderer liquidoTeiera;
    public ParticleSystem particelleSpruzzo;
    public AnimationCurve curvaSpessoreTeiera;
    public Vector2 intervalloSpessoreLiquidoTeiera;
    public Transform beccuccio;
    public AudioSource suonoPouringLiquido;
    public float volumeMassimoPouring;
    public Vector2 intervalloPitchPouring;
    public AudioClip suonoTeieraPoggiata;
    Tween tweenSuonoPouringLiquido;
    Vector3 posizioneInizialeTeiera;
    Quaternion rotazioneInizialeTeiera;
    Tween tweenTeiera;
    Tween tweenLiquidoTeiera;
    /// <summary>
    /// Touch height on screen as a 0..1 fraction. It drives the stream width, the pouring volume
    /// and the pitch through curvaSpessoreTeiera.
    /// </summary>
    private float altezzaNormalizzataTeiera;
    /// <summary>
    /// True while the stream is shown, since FermaFlussoTeiera sets it and NascondiFlussoTeiera
    /// clears it. The cup fills only while it is true.
    /// </summary>
    private bool flussoFermato = false;

    [Space]
    [HeaderStackable]
    [SerializeField] private bool inspector_header_w1213;
    public Transform triggerCielo;
    public float rotazioneMassimaAngolo;
    public float modificatoreTempoOrologio;
    /// <summary>
    /// Weighted sky rotation built up during a drag. It is zeroed on any frame when the angle does
    /// not change, and when it reaches 360.
    /// </summary>
    float rotazioneAccumulata = 0;

    float ingranaggioVolumeDesiderato;
    float ingranaggioPitchDesiderato;

    [Space]
    [HeaderStackable]
    [SerializeField] private bool inspector_header_wq1213;
    public Pendolo braccioNeko;
    public AudioSource musicaNeko;
    public float volumeMusicaNeko;
    public AudioClip suonoMusicBoxAttivato;
    public ParticleSystem particelleMusicali;
    public bool isMusicPlaying = false;

    [Space]
    [HeaderStackable]
    [SerializeField] private bool inspector_header_wq1q213;
    public Mochi[] listaMochi;
    public Transform portaMochi;
    public Transform posizionePortaMochiFuori;
    public AudioClip[] suoniMochiMangiati;
    public AudioClip suonoPortaMochi;
    Vector3 posizionePortaMochiIniziale;
    int mochiMangiati = 0;
    private bool isCambiandoMochi = false;
    private bool isMangiandoMochi = false;

    [Space]
    [HeaderStackable]
    [SerializeField] private bool inspector_header_1213;
    public Transform pareteSinistra;
    public Transform pareteDestra;
    public BoxCollider colliderPareteSX;
    public BoxCollider colliderPareteDX;
    ParticleSystem.EmissionModule particelleLiquidoTeieraEmissionModule;
    ParticleSystem.MainModule particelleLiquidoTeieraMainModule;

    Vector3 vettoreAngoloOrologio;
    /// <summary>
    /// Angle from the last frame on which the sky moved. Update compares only its x with the
    /// current one to spot a change.
    /// </summary>
    Vector3 vettoreAngoloOrologioOld;

    /// <summary>
    /// True from OnPressCielo until OnReleaseCielo; chooses which branch of Update sets the hour.
    /// </summary>
    bool isSpostandoOra = false;

    void Start()
    {
        // The starting pose is cached before anything moves. OnKeepTeiera reuses its z as the
        // teapot's depth, and the release tween is aimed 100 units above it.
        posizioneInizialeTeiera = teiera.transform.localPosition;
        rotazioneInizialeTeiera = teiera.transform.localRotation;
        posizionePortaMochiIniziale = portaMochi.localPosition;

        // Particle modules are struct handles that write through to the system, so caching them
        // once lets the stream methods change start speed and rate later.
        particelleLiquidoTeieraMainModule = particelleSpruzzo.main;
        particelleLiquidoTeieraEmissionModule = particelleSpruzzo.emission;

        // Moves the line's second point onto the origin so that no stream shows at start, the same
        // state NascondiFlussoTeiera sets.
        liquidoTeiera.SetPosition(1, Vector3.zero);

        vettoreAngoloOrologio = triggerCielo.eulerAngles;
        vettoreAngoloOrologioOld = triggerCielo.eulerAngles;
    }

    void Update()
    {
        //Pressione cielo
        float angoloX = triggerCielo.eulerAngles.x;
        // eulerAngles.x comes back in 0..360, so a slight upward tilt reads as, say, 350. Mapping
        // it to -10 lets the clamp send it to 0 and not to rotazioneMassimaAngolo.
        if(angoloX > 180)
            angoloX -= 360;

        angoloX = Mathf.Clamp(angoloX, 0f, rotazioneMassimaAngolo);
        vettoreAngoloOrologio.x = angoloX;
        triggerCielo.eulerAngles = vettoreAngoloOrologio;

        // While the sky is held its angle moves the hour; otherwise the hour is the slider's.
        if(isSpostandoOra)
        {
            if(vettoreAngoloOrologio.x != vettoreAngoloOrologioOld.x)   //Angolo cambiato
            {
                if(vettoreAngoloOrologio.x <= 0)   //Su
                {
                    // After the clamp, x can only be 0 here, so each return to 0 adds 360 *
                    // modificatoreTempoOrologio. With a modifier of 0.5 that is 180 per return, so
                    // the second return already passes 360 and the hour steps by 0.24 instead of
                    // 0.1.
                    rotazioneAccumulata += (360 - vettoreAngoloOrologio.x) * modificatoreTempoOrologio;

                    if(rotazioneAccumulata <= 360)
                    {
                        oraDelGiorno += 0.1f;
                    }
                    else
                    {
                        oraDelGiorno += 0.24f;
                    }
                }
                else if(vettoreAngoloOrologio.x > 0)   //Giù
                {
                    // Downward step: with x at 30 and a modifier of 0.5 this adds 15, and the hour
                    // drops by 0.1 for each frame on which the angle changed.
                    rotazioneAccumulata += triggerCielo.eulerAngles.x * modificatoreTempoOrologio;
                    oraDelGiorno -= 0.1f;
                }

                // Once the total reaches 360 it goes back to 0, so the next upward return starts
                // again from the 0.1 step.
                if(rotazioneAccumulata >= 360)
                {
                    rotazioneAccumulata = 0;
                }

                vettoreAngoloOrologioOld = vettoreAngoloOrologio;
            }
            else
            {
                // If the sky stays still for a frame, the total is dropped, so the music box arm
                // stops below.
                rotazioneAccumulata = 0;
            }

            // The night test comes first, then day, and what is left is dawn or dusk. With
            // dawnStart 5, dawnBlueEnd 7 and a dusk dawnEnd of 19, hour 6 gets volume 1 and pitch
            // 1, and hour 20 gets 0.75 and 0.2.
            if(oraDelGiorno < scriptCicloGiornoNotte.dawnProperties.dawnStart || oraDelGiorno >= scriptCicloGiornoNotte.duskProperties.dawnEnd)  //Notte
            {
                ingranaggioVolumeDesiderato = 0.75f;
                ingranaggioPitchDesiderato = 0.2f;
            }
            else if(oraDelGiorno >= scriptCicloGiornoNotte.dawnProperties.dawnBlueEnd && oraDelGiorno < scriptCicloGiornoNotte.duskProperties.dawnEnd)    //Giorno
            {
                ingranaggioVolumeDesiderato = 0.75f;
                ingranaggioPitchDesiderato = 0.5f;
            }
            else    //Alba e Tramonto
            {
                ingranaggioVolumeDesiderato = 1f;
                ingranaggioPitchDesiderato = 1f;
            }

            // velocitaRiempimentoTazza is used as the fraction of the gap closed each frame. With
            // 0.1, a volume of 0.5 heading for 0.75 becomes 0.525.
            musicaNeko.volume = Mathf.Lerp(musicaNeko.volume, ingranaggioVolumeDesiderato, velocitaRiempimentoTazza);
            musicaNeko.pitch = Mathf.Lerp(musicaNeko.pitch, ingranaggioPitchDesiderato, velocitaRiempimentoTazza);

            // The arm turns only while the drag total is above zero. Otherwise its speed is set to
            // 0, but isPlaying stays on.
            if(rotazioneAccumulata > 0)
            {
                braccioNeko.velocita = 0.25f;
                braccioNeko.isPlaying = true;
            }
            else
            {
                braccioNeko.velocita = 0f;
            }
        }
        else
        {
            if(oraDelGiorno < scriptCicloGiornoNotte.dawnProperties.dawnStart || oraDelGiorno >= scriptCicloGiornoNotte.duskProperties.dawnEnd)  //Notte
            {
                ingranaggioVolumeDesiderato = 0.75f;
                ingranaggioPitchDesiderato = 0.2f;
            }
            else if(oraDelGiorno >= scriptCicloGiornoNotte.dawnProperties.dawnBlueEnd && oraDelGiorno < scriptCicloGiornoNotte.duskProperties.dawnEnd)    //Giorno
            {
                ingranaggioVolumeDesiderato = 0.75f;
                ingranaggioPitchDesiderato = 0.5f;
            }
            else    //Alba e Tramonto
            {
                ingranaggioVolumeDesiderato = 1f;
                ingranaggioPitchDesiderato = 1f;
            }

            musicaNeko.volume = Mathf.Lerp(musicaNeko.volume, ingranaggioVolumeDesiderato, velocitaRiempimentoTazza);
            musicaNeko.pitch = Mathf.Lerp(musicaNeko.pitch, ingranaggioPitchDesiderato, velocitaRiempimentoTazza);
            
            //Muovo ora manualmente dallo slider in inspector
            rotazioneAccumulata = oraDelGiorno * 17.5f;
            braccioNeko.velocita = 0.25f;
            braccioNeko.isPlaying = true;
        }

        Applica();
    }

    public float GetAltezzaLiquidoTazza()
    {
        // Linear blend of the two marker heights. With the markers at 0 and 1 and riempimentoTazza
        // at 0.25, it gives 0.25.
        return Mathf.Lerp(posizioneRiempimentoMinimo.localPosition.y, posizioneRiempimentoMassimo.localPosition.y, riempimentoTazza);
    }

    public void Applica()
    {
        // Only y carries the hour; x stays 0 and z stays 24. The same value is written into both
        // the dawn and the dusk properties, so both read one hour.
        var timeOfDay = scriptCicloGiornoNotte.dawnProperties.timeOfDay;
        timeOfDay.x = 0;
        timeOfDay.y = oraDelGiorno;
        timeOfDay.z = 24;

        scriptCicloGiornoNotte.dawnProperties.timeOfDay = timeOfDay;
        scriptCicloGiornoNotte.duskProperties.timeOfDay = timeOfDay;
    }

    public void OnPressCielo(Tocco tocco)
    {
        isSpostandoOra = true;
    }

    public void OnKeepCielo(Tocco tocco)
    {
        // Twice the horizontal screen position, kept in 0..360, so x = 100 gives 200. The next
        // Update then clamps it to rotazioneMassimaAngolo.
        float a = Mathf.Clamp(tocco.posizioneSchermo.x * 2, 0, 360);
        vettoreAngoloOrologio = new Vector3(a, 0, 0);
        triggerCielo.eulerAngles = vettoreAngoloOrologio;

        rotazioneAccumulata = 0;
    }

    public void OnReleaseCielo(Tocco tocco)
    {
        isSpostandoOra = false;
    }

    public void OnDragPareteSinistra(Tocco tocco)
    {
        Vector3 valoreSpostamento;
        
        // The wall moves by this frame's offset with its collider off as well as on: adding the
        // total offset since the press every frame would run it off faster and faster.
        if(colliderPareteSX.enabled == false)
            valoreSpostamento = new Vector3(tocco.deltaPosizioneMondo.x, 0f, 0f);
        else
            valoreSpostamento = new Vector3(tocco.deltaPosizioneMondo.x, 0, 0f);
        
        // Logs the start, current and per-frame positions of the touch on every drag event.
        Debug.Log("Drag sinistra: " + valoreSpostamento);
        Debug.Log("Tocco init: " + tocco.posizioneMondoIniziale + " | current: " + tocco.posizioneMondo + " | frame: " + tocco.deltaPosizioneMondo);

        pareteSinistra.transform.localPosition += valoreSpostamento;
    }

    public void OnDragPareteDestra(Tocco tocco)
    {
        Vector3 valoreSpostamento;
        
        if(colliderPareteDX.enabled == false)
            valoreSpostamento = new Vector3(tocco.deltaPosizioneMondo.x, 0f, 0f);
        else
            valoreSpostamento = new Vector3(tocco.deltaPosizioneMondo.x, 0, 0f);

        pareteDestra.transform.localPosition += valoreSpostamento;
    }

    public void OnPressTazza(Tocco tocco)
    {
        if(!teieraInMano)
        {
            // A speed of 5 means a sip is still running, so this acts as the busy check until
            // ResetTimerTazza sets it back to 0 after 2.5 seconds.
            if(pendoloTazza.velocita != 5f)
            {
                pendoloTazza.velocita = 5f;
                pendoloTazza.isPlaying = true;
                Invoke(nameof(ResetTimerTazza), 2.5f);
                AudioManager.Instance.Play(suoniSipping[Random.Range(0, suoniSipping.Length)], Random.Range(0.7f, 1f));
                // Each sip sets a new volume between 0.2 and 0.4 on the splash particles' own
                // audio source before playing them.
                particelleSpruzzo.GetComponent<AudioSource>().volume = Random.Range(0.2f, 0.4f);
                particelleSpruzzo.Play();
            }
        }
    }

    void ResetTimerTazza()
    {
        pendoloTazza.velocita = 0f;
        pendoloTazza.isPlaying = false;
    }

    public void OnPressMochi(Tocco tocco)
    {
        //Hai afferrato il mochi
        if(!isCambiandoMochi && !isMangiandoMochi)
        {
            // Both flags are needed: isMangiandoMochi covers the eating wait and the tray swap,
            // and isCambiandoMochi adds 0.5 seconds after the tray is back. The whole cycle blocks
            // new presses for about 4.75 seconds.
            StartCoroutine(MangiaMochiCoroutine());
        }
    }

    IEnumerator MangiaMochiCoroutine()
    {
        isMangiandoMochi = true;

        AudioManager.Instance.Play(suoniMochiMangiati[Random.Range(0, suoniMochiMangiati.Length)], 1f);

        // listaMochi needs at least one entry. With five mochi the index goes 0 to 4 and then
        // wraps back to 0.
        listaMochi[mochiMangiati].Mangia();

        mochiMangiati++;

        if(mochiMangiati >= listaMochi.Length)
        {
            mochiMangiati = 0;
        }

        yield return new WaitForSeconds(3f);

        CambiaPiattoMochi();
    }

    private void CambiaPiattoMochi()
    {
        StartCoroutine(CambiaPiattoMochiCoroutine());
    }

    IEnumerator CambiaPiattoMochiCoroutine()
    {
        isCambiandoMochi = true;

        AudioManager.Instance.Play(suonoPortaMochi, 1f);

        // Tray moves out over 0.5 seconds. The 0.55-second wait lets that tween end before the
        // mochi are switched on.
        DOTween.To(() => portaMochi.localPosition, val => portaMochi.localPosition = val, posizionePortaMochiFuori.localPosition, 0.5f);

        yield return new WaitForSeconds(0.55f);

        for(int j = 0; j < 3; j++)
        {
            // Reads three slots starting at the current index, wrapping past the last entry as
            // the index does.
            listaMochi[(mochiMangiati + j) % listaMochi.Length].gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(0.15f);

        DOTween.To(() => portaMochi.localPosition, val => portaMochi.localPosition = val, posizionePortaMochiIniziale, 0.5f);

        yield return new WaitForSeconds(0.55f);

        for(int i = 0; i < 3; i++)
        {
            // Turns off the same three slots that were turned on while the tray was out, counted
            // from the same index.
            listaMochi[(mochiMangiati + i) % listaMochi.Length].gameObject.SetActive(false);
        }

        // Turns the tray's own object on before the flags are cleared.
        portaMochi.gameObject.SetActive(true);

        isMangiandoMochi = false;

        yield return new WaitForSeconds(0.5f);

        isCambiandoMochi = false;
    }

    public void OnPressMusicbox(Tocco tocco)
    {
        AudioManager.Instance.Play(suonoMusicBoxAttivato, Random.Range(0.9f, 1.1f));

        particelleMusicali.Play();

        // The click sound and the particles play on both presses; only the music is toggled.
        if(isMusicPlaying)
        {
            isMusicPlaying = false;

            musicaNeko.Stop();
        }
        else
        {
            isMusicPlaying = true;
            
            musicaNeko.Play();
        }
    }

    public void OnPressTeiera(Tocco tocco)
    {
        if(!teieraInMano)
        {
            teieraInMano = true;

            // Tweens to the low hand pose over 0.6 seconds. The stream is shown only when the
            // rotation tween ends.
            teiera.transform.DOLocalMove(posizioneBassaTeieraInMano.localPosition, 0.6f).SetEase(Ease.OutBack, 0.8f);
            teiera.transform.DOLocalRotate(posizioneBassaTeieraInMano.localEulerAngles, 0.6f).OnComplete(() =>
            {
                FermaFlussoTeiera();
            });
        }
    }

    public void OnKeepTeiera(Tocco tocco)
    {
        if(teieraInMano)
        {
            teiera.localEulerAngles = posizioneBassaTeieraInMano.localEulerAngles;
            // The teapot sits 0.75 units above the touch. A touch at y 0.5 gives 1.25, inside the
            // free band, while a touch at y 0.2 gives 0.95 and is pinned at 1 with the stream on.
            Vector3 posizioneFinale = new Vector3(tocco.posizioneMondo.x, tocco.posizioneMondo.y + 0.75f, posizioneInizialeTeiera.z);

            Vector3 flussoPosizioneTocco = Camera.main.WorldToScreenPoint(triggerTeieraInMano.transform.position);
            // Keeps the trigger's own depth from the camera but takes x and y from the touch. At y
            // 540 on a 1080-pixel screen, the height fraction is 0.5.
            flussoPosizioneTocco = new Vector3(tocco.posizioneSchermo.x, tocco.posizioneSchermo.y, flussoPosizioneTocco.z);
            altezzaNormalizzataTeiera = Mathf.InverseLerp(0, Screen.height, flussoPosizioneTocco.y);

            triggerTeieraInMano.transform.position = Camera.main.ScreenToWorldPoint(flussoPosizioneTocco);

            if(posizioneFinale.y > 1f && posizioneFinale.y < 7.8f)
            {
                NascondiFlussoTeiera();
                teiera.transform.localPosition = posizioneFinale;
            }
            else if(posizioneFinale.y <= 1f)
            {
                // Below 0.1, for example with a touch at -0.7, the teapot is tweened away rather
                // than pinned.
                if(posizioneFinale.y < 0.1f)
                    teiera.transform.DOLocalMove(posizioneInizialeTeiera + new Vector3(0, 100f, 0), 0.6f).SetEase(Ease.InBack, 1.25f);
                else
                    teiera.transform.localPosition = new Vector3(tocco.posizioneMondo.x, 1f, posizioneInizialeTeiera.z);
                
                if(!flussoFermato)
                    FermaFlussoTeiera();
            }
            else
            {
                // Above 7.8 it tweens to the high pose. Exactly 7.8, or 100 and above, pins it at
                // 7.8. Either way the stream turns on.
                if(posizioneFinale.y > 7.8f && posizioneFinale.y < 100f)
                    teiera.transform.DOLocalMove(posizioneAltaTeieraInMano.localPosition, 0.6f).SetEase(Ease.OutBack, 0.8f);
                else
                    teiera.transform.localPosition = new Vector3(tocco.posizioneMondo.x, 7.8f, posizioneInizialeTeiera.z);

                if(!flussoFermato)
                    FermaFlussoTeiera();
            }

            // While the stream runs the cup fills.
            if(flussoFermato)
            {
                // With a speed of 0.2, an empty cup fills in 5 seconds of pouring and then stays
                // at 1.
                riempimentoTazza = Mathf.Clamp01(riempimentoTazza + velocitaRiempimentoTazza * Time.deltaTime);
                liquidoInTazza.localPosition = new Vector3(liquidoInTazza.localPosition.x, GetAltezzaLiquidoTazza(), liquidoInTazza.localPosition.z);
            }

            // Each call snaps the walls to ±10 and then tweens them to the touch x, minus and plus
            // potenzaSorso. With a touch at 2 and potenzaSorso 1.5 they end at 0.5 and 3.5.
            pareteSinistra.transform.localPosition = new Vector3(-10, 0, 0);
            pareteDestra.transform.localPosition = new Vector3(10f, 0, 0);

            pareteSinistra.transform.DOLocalMove(new Vector3(tocco.posizioneMondo.x - potenzaSorso, 0, 0), 0.25f).SetEase(Ease.InOutSine, 0.5f);
            pareteDestra.transform.DOLocalMove(new Vector3(tocco.posizioneMondo.x + potenzaSorso, 0, 0), 0.25f).SetEase(Ease.InOutSine, 0.5f);

            colliderPareteSX.enabled = true;
            colliderPareteDX.enabled = true;
            // Makes the physics engine see the new wall transforms straight away, without waiting
            // for the next simulation step.
            Physics.SyncTransforms();

            float spessoreLiquidoPouring = Mathf.Lerp(intervalloSpessoreLiquidoTeiera.x, intervalloSpessoreLiquidoTeiera.y, curvaSpessoreTeiera.Evaluate(altezzaNormalizzataTeiera));
            liquidoTeiera.startWidth = spessoreLiquidoPouring;
            liquidoTeiera.endWidth = spessoreLiquidoPouring;

            float volumeLiquidoPouring = Mathf.Lerp(0, volumeMassimoPouring, curvaSpessoreTeiera.Evaluate(altezzaNormalizzataTeiera));
            // Volume closes a quarter of the gap per call and pitch half of it, so sudden height
            // changes are smoothed.
            suonoPouringLiquido.volume = Mathf.Lerp(suonoPouringLiquido.volume, volumeLiquidoPouring, 0.25f);

            float pitchLiquidoPouring = Mathf.Lerp(intervalloPitchPouring.x, intervalloPitchPouring.y, curvaSpessoreTeiera.Evaluate(altezzaNormalizzataTeiera));
            suonoPouringLiquido.pitch = Mathf.Lerp(suonoPouringLiquido.pitch, pitchLiquidoPouring, 0.5f);
        }
    }

    public void OnReleaseTeiera(Tocco tocco)
    {
        teieraInMano = false;

        NascondiFlussoTeiera();

        // Whatever its position, the teapot tweens to 100 units above its cached start; it does
        // not go back to the cached rotation.
        teiera.transform.DOLocalMove(posizioneInizialeTeiera + new Vector3(0, 100f, 0), 0.6f).SetEase(Ease.InBack, 1.25f);

        colliderPareteSX.enabled = false;
        colliderPareteDX.enabled = false;
        // On release the walls are kept inside -8..2 and -2..8, with the colliders off.
        pareteSinistra.transform.localPosition = new Vector3(Mathf.Clamp(pareteSinistra.transform.localPosition.x, -8f, 2f), 0, 0);
        pareteDestra.transform.localPosition = new Vector3(Mathf.Clamp(pareteDestra.transform.localPosition.x, -2f, 8f), 0, 0);
    }

    public void FermaFlussoTeiera()
    {
        // Shows the stream by moving the line's second point to 0.75 units right of the teapot at
        // height 1, and switches the splash to small, slow, dense particles.
        liquidoTeiera.SetPosition(1, new Vector3(teiera.transform.localPosition.x + 0.75f, 1f, teiera.transform.localPosition.z));

        particelleSpruzzo.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        particelleLiquidoTeieraMainModule.startSpeed = 1f;
        particelleLiquidoTeieraEmissionModule.rateOverTime = 50f;

        flussoFermato = true;
    }

    public void NascondiFlussoTeiera()
    {
        // Hides the stream by putting the second point back at the origin; the particles change to
        // start speed 13.5 at 13.5 per second.
        liquidoTeiera.SetPosition(1, Vector3.zero);

        particelleLiquidoTeieraMainModule.startSpeed = 13.5f;
        particelleLiquidoTeieraEmissionModule.rateOverTime = 13.5f;

        flussoFermato = false;
    }

    void OnValidate()
    {
    }
}
