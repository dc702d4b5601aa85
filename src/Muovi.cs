using System;
using System.Collections;
using System.Collections.Generic;
using Mirelix;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;


#endif
public class Muovi : MonoBehaviour
{
    public enum TipoMovimento { Vector3, Transform };

    [Tooltip("se playOneShot è in corso")]
    public bool isPlaying;
    [Tooltip("forma di muovi")]
    [Space(10)]
    public TipoMovimento tipoMovimento;
    [Tooltip("locale o globale")]
    [EnableIf("tipoMovimento", TipoMovimento.Vector3)]
    public bool isLocale;
    [Tooltip("if mode vector = spostamento ellittico da posizione 1 a posizione 2")]
    [EnableIf("tipoMovimento", TipoMovimento.Vector3)]
    public Vector3 vettoreMovimento;
    [Tooltip("posizione iniziale")]
    [EnableIf("tipoMovimento", TipoMovimento.Transform)]
    public Transform posizioneIniziale;
    [Tooltip("posizione finale")]
    [EnableIf("tipoMovimento", TipoMovimento.Transform)]
    public Transform posizioneFinale;

    [Tooltip("velocita")]
    [Space(10)]
    public float velocita;
    [Tooltip("muovi usa il time svincolato?")]
    public bool timeIndipendent;
    [Tooltip("velocita")]
    public AnimationCurve curva;
    [Tooltip("tempo di sosta tra un oneshot e l'altro")]
    public float pausaTraAnimazioni = 2f;
    [Tooltip("partenza di animazione programmata dopo l'abilitazione")]
    [Range(0, 0.5f)]
    public float offsetAnimazione;
    [ReadOnly]
    [RangeStackable(0, 1, "red", "blue", "yellow", "green")]
    public float percentualeProgresso;
    [SerializeField]
    [Space(10)]
    [ButtonInspector("BottonePlayOneShot")]
    [EnableInPlayMode]
    bool inspector_bottone_PlayOneShot;

    [Reordable]
    [Header("EVENTI")]
    [Space(10)]
    public EventoAnimazione[] eventiAnimazione;
    [SerializeField]
    [ButtonInspector("AggiungiEvento")]
    bool inspector_bottone_54;
    float tempo;
    Transform trans;
    
    private Vector3 posizioneInizialeVettore;
    private Vector3 posizioneInizialeVettoreAnchored;
    private Vector3 posizioneFinaleVettore;
    private Vector3 posizioneFinaleVettoreAnchored;
    float t;
    private float tempoPausa;
    float deltaTime;
    float timerPausaTraAnimazioni;
    float valoreParametro;
    bool animazioneOneShotConclusa;
    float oldPercentualeProgresso;

    private RectTransform rectTrans;
    private bool hasRectTrans;

    private bool IsMovimentoTransform()
    {
        return tipoMovimento == TipoMovimento.Transform && posizioneIniziale != null && posizioneFinale != null;   
    }

    private void Start()
    {
        BottonePlayOneShot();

        posizioneFinaleVettoreAnchored = posizioneInizialeVettoreAnchored + vettoreMovimento;

    }

    /// <summary>
    /// Inspector button: appends an empty event to eventiAnimazione.
    /// </summary>
    void AggiungiEvento()
    {
        EventoAnimazione[] eventi = new EventoAnimazione[eventiAnimazione.Length + 1];
        for (int i = 0; i < eventiAnimazione.Length; i++)
            eventi[i] = eventiAnimazione[i];
        eventi[eventi.Length - 1] = new EventoAnimazione();
        eventiAnimazione = eventi;
    }

    #region UPDATE
    void Update()
    {
        if (!isPlaying) return;

        if (timeIndipendent)
            deltaTime = Time.unscaledDeltaTime;
        else
            deltaTime = Time.deltaTime;

        tempo += deltaTime;

        float tempoAnimazione = tempo;
        if (tempoAnimazione > offsetAnimazione)
            tempoAnimazione -= offsetAnimazione;
        else
            tempoAnimazione = 0f;

        tempoAnimazione /= (1 / velocita);

        percentualeProgresso = (curva.length > 0) ? Mathf.InverseLerp(curva.keys[0].time, curva.keys[curva.length - 1].time, tempoAnimazione) : 0f;

        bool isConcluso = percentualeProgresso >= 1f;

        if (isConcluso)
        {
            timerPausaTraAnimazioni += deltaTime;

            if (timerPausaTraAnimazioni >= pausaTraAnimazioni)
            {
                tempo = 0;
                timerPausaTraAnimazioni = pausaTraAnimazioni;
                animazioneOneShotConclusa = true;
            }
        }
        else timerPausaTraAnimazioni = 0;

        t = curva.Evaluate(tempoAnimazione);

        if (eventiAnimazione.Length > 0)
        {
            float[] soglieEventi = new float[eventiAnimazione.Length + 1];
            for (int i = 0; i < eventiAnimazione.Length + 1; i++)
            {
                if (i == 0)
                    soglieEventi[i] = 0;
                else
                    soglieEventi[i] = eventiAnimazione[i - 1].percentuale;
            }

            if (animazioneOneShotConclusa)
            {
                if (oldPercentualeProgresso < eventiAnimazione[eventiAnimazione.Length - 1].percentuale)
                    oldPercentualeProgresso = eventiAnimazione[eventiAnimazione.Length - 1].percentuale;
                else if (percentualeProgresso <= 0.01f)
                {
                    oldPercentualeProgresso = 0;
                    animazioneOneShotConclusa = false;
                }
            }
            else if (percentualeProgresso >= 0.99f)
            {
                oldPercentualeProgresso = percentualeProgresso;
                tempo = 0;
            }

            soglieEventi[0] = oldPercentualeProgresso;

            for (int i = 0; i < eventiAnimazione.Length; i++)
            {
                if (percentualeProgresso >= soglieEventi[i] && percentualeProgresso <= soglieEventi[i + 1])
                {
                    if (eventiAnimazione[i].isTempoBased)
                        t = AnimationCurve.Linear(tempoPausa, 0.0f, Mathf.Clamp01(1 - curva.Evaluate(0)), 1f).Evaluate(tempo - eventiAnimazione[i].secondi);
                    else
                        t = AnimationCurve.Linear(0.0f, 0f, Mathf.Clamp01(1 - curva.Evaluate(0)), 1f).Evaluate(percentualeProgresso - eventiAnimazione[i].percentuale);                    
					break;
				}
			}

        }

        if (isLocale) trans.localPosition = trans.position;

        if (IsMovimentoTransform())
        {
            Vector3 from = (isLocale) ? posizioneIniziale.localPosition : posizioneIniziale.position;
            Vector3 to = (isLocale) ? posizioneFinale.localPosition : posizioneFinale.position;
            if (isLocale) trans.localPosition = Vector3.Lerp(from, to, t);
            else trans.position = Vector3.Lerp(from, to, t);
        }
        else
        {
            if (hasRectTrans)
            {
                rectTrans.anchoredPosition = Vector2.Lerp(posizioneInizialeVettoreAnchored, posizioneFinaleVettoreAnchored, t);
            }
            else
            {
                if (isLocale) trans.localPosition = Vector3.Lerp(posizioneFinaleVettore - vettoreMovimento, posizioneFinaleVettore, t);
                else trans.position = Vector3.Lerp(posizioneInizialeVettore, posizioneFinaleVettore, t);
            }

        }
    }

    #endregion


    void BottonePlayOneShot()
    {
        StartCoroutine(PlayOneShotCoroutine());
    }

    public void PlayOneShot()
    {
        StartCoroutine(PlayOneShotCoroutine());
    }

    IEnumerator PlayOneShotCoroutine()
    {
        if (tipoMovimento == TipoMovimento.Transform)
        {
            if (posizioneIniziale == null)
            {
                Debug.LogWarning("Assign the start position!");
                yield break;
            }

            if (posizioneFinale == null)
            {
                Debug.LogWarning("Assign the end position!");
                yield break;
            }
        }

        hasRectTrans = transform.GetComponent<RectTransform>() != null;
        trans = transform;
        rectTrans = trans.GetComponent<RectTransform>();
        posizioneInizialeVettore = trans.position;
        posizioneInizialeVettoreAnchored = trans.localPosition;
        if (isLocale)
            posizioneFinaleVettore = trans.localPosition + vettoreMovimento;
        else
            posizioneFinaleVettore = trans.position + vettoreMovimento;

        foreach (EventoAnimazione e in eventiAnimazione)
        {
            if (e.change_scale.activated)
                e.change_scale.originalScale = trans.localScale;
            if (e.colore.activated)
            {
                Image immagine = trans.GetComponent<Image>();
                if (immagine == null)
                {
                    SpriteRenderer rendererSprite = trans.GetComponent<SpriteRenderer>();
                    if (rendererSprite == null)
                        Debug.LogWarning("an element that has no Mesh Renderer was found, Sprite Renderer or Image, please remove this element to avoid errors, this WARNING will be posted at the first Play Mode");
                    else
                        e.colore.colorOriginale = rendererSprite.color;
                }
                else
                    e.colore.colorOriginale = immagine.color;

                if (e.colore.changeAlphaOnly)
                {
                    if (immagine == null)
                        e.colore.alfaOriginale = e.colore.colorOriginale.a;
                    else
                        e.colore.alfaOriginale = immagine.color.a;

                }
            }
            if (e.jiuggering.activated)
            {
                e.jiuggering.originalPoint = trans.localScale;
                e.jiuggering.originalrotation = trans.localRotation;
            }
            if (e.parameter.activated)
            {
                Renderer rend = trans.GetComponent<Renderer>();
                if (rend == null)
                    Debug.LogWarning("an element that has no Renderer was found, please remove this element to avoid errors, this WARNING will be posted at the first Play Mode");
                else
                {
                    Material m = rend.material;
                    if (m == null) continue;

                    switch (e.parameter.parametro)
                    {
                        case EventoAnimazione.Parametro.Parametro.DistortIntensity:
                            e.parameter.minValue = m.GetFloat("_DistortIntensity");
                            break;
                        case EventoAnimazione.Parametro.Parametro.EmissionGain:
                            e.parameter.minValue = m.GetFloat("_EmissionGain");
                            break;
                        case EventoAnimazione.Parametro.Parametro.Transparency:
                            e.parameter.minValue = m.GetFloat("_Transparency");
                            break;
                        case EventoAnimazione.Parametro.Parametro.Shininess:
                            e.parameter.minValue = m.GetFloat("_Shininess");
                            break;
                        case EventoAnimazione.Parametro.Parametro.MagNoise:
                            e.parameter.minValue = m.GetFloat("_MagNoise");
                            break;
                        case EventoAnimazione.Parametro.Parametro.SpeedX:
                            e.parameter.minValue = m.GetFloat("_SpeedX");
                            break;
                        case EventoAnimazione.Parametro.Parametro.SpeedY:
                            e.parameter.minValue = m.GetFloat("_SpeedY");
                            break;
                        case EventoAnimazione.Parametro.Parametro.GlowPower:
                            e.parameter.minValue = m.GetFloat("_GlowPower");
                            break;
                        case EventoAnimazione.Parametro.Parametro.BottomOpacity:
                            e.parameter.minValue = m.GetFloat("_BottomOpacity");
                            break;
                        case EventoAnimazione.Parametro.Parametro.LowPart:
                            e.parameter.minValue = m.GetFloat("_LowPart");
                            break;
                        case EventoAnimazione.Parametro.Parametro.SecondSpeedY:
                            e.parameter.minValue = m.GetFloat("_SecondSpeedY");
                            break;
                        case EventoAnimazione.Parametro.Parametro.SecondSpeedX:
                            e.parameter.minValue = m.GetFloat("_SecondSpeedX");
                            break;
                        case EventoAnimazione.Parametro.Parametro.SecondAlphaPow:
                            e.parameter.minValue = m.GetFloat("_SecondAlphaPow");
                            break;
                        case EventoAnimazione.Parametro.Parametro.Alpha:
                            e.parameter.minValue = m.GetFloat("_Alpha");
                            break;
                        case EventoAnimazione.Parametro.Parametro.GlowColor:
                            e.parameter.originalColor = m.GetColor("_GlowColor");
                            break;
                        case EventoAnimazione.Parametro.Parametro.ReflectColor:
                            e.parameter.originalColor = m.GetColor("_ReflectColor");
                            break;
                        case EventoAnimazione.Parametro.Parametro.InnerColor:
                            e.parameter.originalColor = m.GetColor("_InnerColor");
                            break;
                        case EventoAnimazione.Parametro.Parametro.Color:
                            e.parameter.originalColor = m.GetColor("_Color");
                            break;
                        case EventoAnimazione.Parametro.Parametro.EmissionColor:
                            e.parameter.originalColor = m.GetColor("_EmissionColor");
                            break;
                        case EventoAnimazione.Parametro.Parametro.SpecularColor:
                            e.parameter.originalColor = m.GetColor("_SpecularColor");
                            break;
                        default:
                            Debug.Log("Mat Parameter Anim");
                            break;
                    }
                }
            }
            if (e.audioSource.activated)
                e.audioSource.originalVolume = e.given_audioSource.volume;
        }

        isPlaying = true;
        yield break;
    }

    public void SetIsPlaying(bool val)
    {
        isPlaying = val;
    }

    void OnValidate()
    {
        foreach (EventoAnimazione e in eventiAnimazione)
        {
            if (e.given_audioSource == null)
                e.given_audioSource = GetComponent<AudioSource>();

            if (e.given_audioSource != null && e.audioSource.activated)
                e.audioSource.originalVolume = e.given_audioSource.volume;

            if (e.change_scale.activated)
                e.change_scale.originalScale = transform.localScale;

            if (e.colore.activated)
            {
                Image immagine = transform.GetComponent<Image>();
                if (immagine == null)
                    e.colore.colorOriginale = transform.GetComponent<SpriteRenderer>().color;
                else
                    e.colore.colorOriginale = immagine.color;

                if (e.colore.changeAlphaOnly)
                {
                    if (immagine != null)
                        e.colore.alfaOriginale = immagine.color.a;
                    else
                        e.colore.alfaOriginale = e.colore.colorOriginale.a;

                }
            }

            if (e.change_material.activated)
            {
                Renderer rend = transform.GetComponent<Renderer>();
                if (rend == null) return;
                Material mat = rend.sharedMaterial;
                if (mat == null) return;
                Material[] materials = new Material[rend.sharedMaterials.Length];
                for (int i = 0; i < rend.sharedMaterials.Length; i++)
                {
                    materials[i] = rend.sharedMaterials[i] != null ? rend.sharedMaterials[i] : mat;
                }
                rend.sharedMaterials = materials;
            }

            if (e.jiuggering.activated)
            {
                e.jiuggering.originalPoint = transform.localScale;
                e.jiuggering.originalrotation = transform.localRotation;
            }

            if (e.parameter.activated)
            {
                Renderer rend = transform.GetComponent<Renderer>();
                if (rend == null) return;
                Material m = rend.sharedMaterial;
                if (m == null) return;

                switch (e.parameter.parametro)
                {
                    case EventoAnimazione.Parametro.Parametro.DistortIntensity:
                        e.parameter.minValue = m.GetFloat("_DistortIntensity");
                        break;
                    case EventoAnimazione.Parametro.Parametro.EmissionGain:
                        e.parameter.minValue = m.GetFloat("_EmissionGain");
                        break;
                    case EventoAnimazione.Parametro.Parametro.Transparency:
                        e.parameter.minValue = m.GetFloat("_Transparency");
                        break;
                    case EventoAnimazione.Parametro.Parametro.Shininess:
                        e.parameter.minValue = m.GetFloat("_Shininess");
                        break;
                    case EventoAnimazione.Parametro.Parametro.MagNoise:
                        e.parameter.minValue = m.GetFloat("_MagNoise");
                        break;
                    case EventoAnimazione.Parametro.Parametro.SpeedX:
                        e.parameter.minValue = m.GetFloat("_SpeedX");
                        break;
                    case EventoAnimazione.Parametro.Parametro.SpeedY:
                        e.parameter.minValue = m.GetFloat("_SpeedY");
                        break;
                    case EventoAnimazione.Parametro.Parametro.GlowPower:
                        e.parameter.minValue = m.GetFloat("_GlowPower");
                        break;
                    case EventoAnimazione.Parametro.Parametro.BottomOpacity:
                        e.parameter.minValue = m.GetFloat("_BottomOpacity");
                        break;
                    case EventoAnimazione.Parametro.Parametro.LowPart:
                        e.parameter.minValue = m.GetFloat("_LowPart");
                        break;
                    case EventoAnimazione.Parametro.Parametro.SecondSpeedY:
                        e.parameter.minValue = m.GetFloat("_SecondSpeedY");
                        break;
                    case EventoAnimazione.Parametro.Parametro.SecondSpeedX:
                        e.parameter.minValue = m.GetFloat("_SecondSpeedX");
                        break;
                    case EventoAnimazione.Parametro.Parametro.SecondAlphaPow:
                        e.parameter.minValue = m.GetFloat("_SecondAlphaPow");
                        break;
                    case EventoAnimazione.Parametro.Parametro.Alpha:
                        e.parameter.minValue = m.GetFloat("_Alpha");
                        break;
                    case EventoAnimazione.Parametro.Parametro.GlowColor:
                        e.parameter.originalColor = m.GetColor("_GlowColor");
                        break;
                    case EventoAnimazione.Parametro.Parametro.ReflectColor:
                        e.parameter.originalColor = m.GetColor("_ReflectColor");
                        break;
                    case EventoAnimazione.Parametro.Parametro.InnerColor:
                        e.parameter.originalColor = m.GetColor("_InnerColor");
                        break;
                    case EventoAnimazione.Parametro.Parametro.Color:
                        e.parameter.originalColor = m.GetColor("_Color");
                        break;
                    case EventoAnimazione.Parametro.Parametro.EmissionColor:
                        e.parameter.originalColor = m.GetColor("_EmissionColor");
                        break;
                    case EventoAnimazione.Parametro.Parametro.SpecularColor:
                        e.parameter.originalColor = m.GetColor("_SpecularColor");
                        break;
                    default:
                        break;
                }
            }
        }
    }

    void Reset()
    {
        BottonePlayOneShot();
    }


    private void OnDrawGizmosSelected()
    {
        Vector3 pos = transform.position;
        if (isLocale)
            pos = transform.localPosition;

        Vector3 driving = Vector3.Lerp(Vector3.zero, vettoreMovimento, t) + Vector3.Lerp(Vector3.zero, vettoreMovimento, 1+t);
        if (hasRectTrans)
        {
            Gizmos.DrawWireSphere(pos + driving, 5);
        }
        else
        {
            Gizmos.DrawWireSphere(pos + driving, 1);
        }
    }
    /// <summary>
    /// Muovi's own animation event, not the shared EventoAnimazione: the point of the movement it
    /// starts at (percentuale, or secondi when isTempoBased) and the effects it may drive, each
    /// keeping the value it found at the start of the movement.
    /// </summary>
    [Serializable]
    public class EventoAnimazione
    {
        public float percentuale;
        public bool isTempoBased;
        public float secondi;
        public CambiaScala change_scale = new CambiaScala();
        public Colore colore = new Colore();
        public Jiggering jiuggering = new Jiggering();
        public Parametro parameter = new Parametro();
        public Audio audioSource = new Audio();
        public AudioSource given_audioSource;
        public CambiaMateriale change_material = new CambiaMateriale();

        [Serializable] public class CambiaScala { public bool activated; public Vector3 originalScale; }
        [Serializable] public class Colore { public bool activated; public Color colorOriginale; public bool changeAlphaOnly; public float alfaOriginale; }
        [Serializable] public class Jiggering { public bool activated; public Vector3 originalPoint; public Quaternion originalrotation; }
        [Serializable] public class Audio { public bool activated; public float originalVolume; }
        [Serializable] public class CambiaMateriale { public bool activated; }

        /// <summary>
        /// The shader properties an event can animate; Parametro.Parametro names this enum.
        /// </summary>
        public class ParametriShader
        {
            public enum Parametro { DistortIntensity, EmissionGain, Transparency, Shininess, MagNoise, SpeedX, SpeedY, GlowPower, BottomOpacity, LowPart, SecondSpeedY, SecondSpeedX, SecondAlphaPow, Alpha, GlowColor, ReflectColor, InnerColor, Color, EmissionColor, SpecularColor }
        }

        /// <summary>
        /// A shader property of the renderer's material and the value it had at the start.
        /// </summary>
        [Serializable]
        public class Parametro : ParametriShader { public bool activated; public Parametro parametro; public float minValue; public Color originalColor; }
    }
}
