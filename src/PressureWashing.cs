/*
 * Runs a pressure-washing scene driven by touch callbacks. OnPress restores the spray particle
 * rates captured in Start. OnKeep pulls the lance pivot toward the touch and raises the washer
 * sound. OnRelease zeroes the emissions, mutes the sound, and shows the next button once the
 * drawing camera's texture is white enough. SwapTile moves the middle tile between stored slot
 * positions in a coroutine, and Inizializza gives the drawing materials a pattern texture and the
 * usable area.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PressureWashing : MonoBehaviour
{

    [Header("Generali Temporanei")]
    public float velocitaLerp;
    public float velocitaLerpSuono;
    public float volumeMassimo;
    public float velocitaSwapTile;
    public float sogliaCompletato;
    public Vector3 offsetVettore;
    public Box areaUtile;


    [Header("Associazioni")]
    [Header("---")]
    public Transizione bottoneAvanti;
    public TilePathway tileInAlto, tileInMezzo, tileInBasso;
    public ParticleSystem particellaSpruzzo;
    public ParticleSystem particellaSchizzo;
    public Transform pernoAsta;
    public ParticleSystem gettoSpruzzo;
    public ParticleSystem pennelloIdroRosso;
    public ParticleSystem pennelloIdroBlu;
    public TrailRenderer pennelloTrail;
    public CameraDrawTexture scriptCameraDraw;
    public Material materialePathway, materialePathwayPulito, materialePathwaySporco;
    [Space(10)]
    public AudioSource suonoIdropulitrice;

    /// <summary>
    /// Set by OnPress and cleared by OnRelease; while set, Update moves the lance pivot toward
    /// wantedPosition.
    /// </summary>
    bool isPremuto;
    Vector3 wantedPosition = new Vector3(560f, 4f, 765f);
    bool canTap = false;

    /// <summary>
    /// Emission modules are handles onto their particle systems, so setting rateOverTime on these
    /// copies changes the live emitters.
    /// </summary>
    ParticleSystem.EmissionModule emissionePennelloIdroRosso, emissionePennelloIdroBlu, emissioneGettoSpruzzo, emissioneSchizzo;
    float emissioneIdroRossoIniziale, emissioneIdroRossoInizialeDistance;
    float emissioneIdroBluIniziale, emissioneIdroBluInizialeDistance;
    float emissioneGettoSpruzzoIniziale, emissioneSchizzoIniziale;

    TilePathway tileSwap;
    bool isSwapping = false;
    Vector3 posizioneTileAlto, posizioneTileMezzo, posizioneTileBasso;
    /// <summary>
    /// Vertical offset, in world units, used to raise or lower a tile during a swap.
    /// </summary>
    float distanzaTiles = 150f;
    [ButtonInspector][SerializeField] private bool inspector_bottone_60 = false;

    // Start is called before the first frame update
    void Start()
    {
        particellaSpruzzo.Stop();
        particellaSchizzo.Stop();

        emissionePennelloIdroRosso = pennelloIdroRosso.emission;
        emissionePennelloIdroBlu = pennelloIdroBlu.emission;
        emissioneGettoSpruzzo = gettoSpruzzo.emission;
        emissioneSchizzo = particellaSchizzo.emission;

        // Rates and lifetimes from the scene are kept so that AttivaSpruzzo can restore them after
        // DisattivaSpruzzo sets them to zero.
        emissioneIdroRossoIniziale    = emissionePennelloIdroRosso.rateOverTime.constant;
        emissioneIdroRossoInizialeDistance  = pennelloIdroRosso.main.startLifetime.constant;
        emissioneIdroBluIniziale = emissionePennelloIdroBlu.rateOverTime.constant;
        emissioneIdroBluInizialeDistance = pennelloIdroBlu.main.startLifetime.constant;

        emissioneGettoSpruzzoIniziale = emissioneGettoSpruzzo.rateOverTime.constant;
        emissioneSchizzoIniziale = emissioneSchizzo.rateOverTime.constant;

        // Only the two brushes start silent; the jet and the splash keep their rates until the
        // first release.
        emissionePennelloIdroRosso.rateOverTime = 0f;
        emissionePennelloIdroBlu.rateOverTime   = 0f;

        // Home slots that SwapTileCoroutine compares against to decide where a tile moves next.
        posizioneTileAlto  = tileInAlto.transform.position;
        posizioneTileMezzo = tileInMezzo.transform.position;
        posizioneTileBasso = tileInBasso.transform.position;

        // The tile that "next" swaps out is the middle one, the tile the washer cleans.
        tileSwap = tileInMezzo;
    }

    public void Inizializza(RenderTexture texture)
    {
        // The same fixed speed of 5 is given to every drawing material.
        float velocita = 5f;

        for (int i = 0; i < scriptCameraDraw.materials.Length; ++i)
        {
            scriptCameraDraw.materials[i].SetTexture("_PatternTexture", texture);
            // The clean pathway material takes areaUtile's x size as its threshold, and is
            // rewritten with the same values on each pass of the loop.
            materialePathwayPulito.SetFloat("_Threshold", areaUtile.dimensione.x);  
            materialePathwayPulito.SetVector("_AreaUtileCentro", new Vector4(areaUtile.posizione.x, areaUtile.posizione.y, areaUtile.posizione.z, 0f ) );

            scriptCameraDraw.materials[i].SetFloat("_Velocita", velocita);
            scriptCameraDraw.materials[i].SetVector("_AreaUtileCentro", new Vector4(areaUtile.posizione.x, areaUtile.posizione.y, areaUtile.posizione.z, 0f ) );
        }
    }

    public void SwapTile()
    {
        // The flag blocks a second swap until the running one resets it.
        if(isSwapping == false) StartCoroutine(SwapTileCoroutine());
    }

    IEnumerator SwapTileCoroutine()
    {
        isSwapping = true;
        // isSwapping has just been set to true, so this always raises the tile by distanzaTiles.
        tileSwap.transform.position += Vector3.up * (isSwapping == true ? distanzaTiles : -distanzaTiles);

        yield return new WaitForSeconds(velocitaSwapTile + 0.5f);

        // Moves the tile to the next slot using Unity's approximate Vector3 equality: top goes to
        // middle, middle to bottom, and any other position to top.
        tileSwap.transform.position = tileSwap.transform.position == posizioneTileAlto  ? posizioneTileMezzo :
                                      tileSwap.transform.position == posizioneTileMezzo ? posizioneTileBasso : posizioneTileAlto;

        // Then offsets the tile by distanzaTiles: downward if it is tileInAlto, upward otherwise.
        tileSwap.transform.position += Vector3.up * (tileSwap == tileInAlto ? - distanzaTiles : distanzaTiles);

        isSwapping = false;
    }

    void AssegnaMateriali()
    {
        tileInMezzo.GetComponent<MeshRenderer>().material = materialePathway;
    }

    void Update()
    {
        if (isPremuto)
        {
            // Lerp moves a share of the remaining gap each frame: velocitaLerp 10 with a 0.02 s
            // frame covers 20% of it.
            pernoAsta.position = Vector3.Lerp(pernoAsta.position, wantedPosition, velocitaLerp * Time.deltaTime);


        }

        // x and z are pinned every frame, pressed or not, so only the height follows
        // wantedPosition.
        pernoAsta.position = new Vector3(545, 0 + (pernoAsta.position.y), 880);

    }

    public void AttivaSpruzzo()
    {
        emissionePennelloIdroRosso.rateOverTime = emissioneIdroRossoIniziale;
        emissionePennelloIdroBlu.rateOverTime   = emissioneIdroBluIniziale;

        emissioneGettoSpruzzo.rateOverTime      = emissioneGettoSpruzzoIniziale;
        emissioneSchizzo.rateOverTime           = emissioneSchizzoIniziale;

        ParticleSystem.MainModule mainIdroRosso = pennelloIdroRosso.main;
        ParticleSystem.MainModule mainIdroBlu   = pennelloIdroBlu.main;
        mainIdroRosso.startLifetime = emissioneIdroRossoInizialeDistance;
        mainIdroBlu.startLifetime = emissioneIdroBluInizialeDistance;

        // A short trail lifetime keeps the brush trail tight while spraying.
        pennelloTrail.time = 0.05f;
        particellaSpruzzo.Play();
    }

    public void DisattivaSpruzzo()
    {
        emissionePennelloIdroRosso.rateOverTime = 0;
        emissionePennelloIdroBlu.rateOverTime   = 0;
        emissioneGettoSpruzzo.rateOverTime      = 0;
        emissioneSchizzo.rateOverTime           = 0;

        ParticleSystem.MainModule mainIdroRosso = pennelloIdroRosso.main;
        ParticleSystem.MainModule mainIdroBlu   = pennelloIdroBlu.main;
        // Particles emitted from now on live zero seconds; those already alive finish their own
        // lifetime.
        mainIdroRosso.startLifetime = 0;
        mainIdroBlu.startLifetime = 0;

        pennelloTrail.time = 0f;
        particellaSpruzzo.Stop();
    }

    public void OnPress(Tocco tocco)
    {
        isPremuto = true;
        AttivaSpruzzo();
    }

    /// <summary>
    /// The lance aims at the touch, offsetVettore away from it, while the washer's hiss rises
    /// toward volumeMassimo.
    /// </summary>
    public void OnKeep(Tocco tocco)
    {
        // Updates the target every held frame; Update does the actual movement.
        ImpostaWantedPosition(tocco.posizioneMondo + offsetVettore);
        suonoIdropulitrice.volume = Mathf.Lerp(suonoIdropulitrice.volume, volumeMassimo, velocitaLerpSuono * Time.deltaTime);
    }


    public void OnRelease(Tocco tocco)
    {
        isPremuto = false;
        DisattivaSpruzzo();
        // The sound drops to silence at once, while in OnKeep it only ramps up.
        suonoIdropulitrice.volume = 0f;
        // Completion is checked only when the touch is released, not while spraying.
        ControllaSeFinito();
    }

    /// <summary>
    /// What the spray cleaned is white in the drawing camera's texture: past sogliaCompletato the
    /// button to the next tile comes up.
    /// </summary>
    void ControllaSeFinito()
    {
        if (scriptCameraDraw.PercentualeColore(Color.white) >= sogliaCompletato)
            bottoneAvanti.Appari();
    }

    public void ImpostaWantedPosition(Vector3 posizione)
    {
        wantedPosition = posizione;
    }
}
