/*
 * Drives a plasma ball from fingers on screen. Pooled touch objects become ToccoPlasmaBall
 * fingers, and each finger's ray is initialised with this controller. Every frame each ray in
 * raggi eases toward its dim look, and any ray within reach of a finger eases toward its
 * highlighted look. A glow sprite blends from dim to full colour by the share of fingers near a
 * ray. Touch callbacks find the finger by its GameObject and forward press, hold and release to
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Rendering.Universal;

public class ControllerPlasmaBall : MonoBehaviour
{
    public float distanzaMassimaRaggi;
    /// <summary>
    /// Fraction of the remaining gap closed each frame, not scaled by Time.deltaTime: 0.1 closes a
    /// tenth of the gap per frame, so the speed follows the frame rate.
    /// </summary>
    public float velocitaLerp;
    public float velocitaLerpLuce;
    public float intensitaDefault;    
    public float intensitaRaggiEvidenziati;
    public float intensitaRaggiNascosti;
    public SpriteRenderer luce;
    public Color coloreLuceFioca;
    public Color coloreLucePiena;
    
    public AudioSource audioScosse;
    public float volumeBasso;
    public float volumeAlto;

    [Header("Raggi")]
    public float offsetDestro = 1f; //Moltiplicatore della deformazione dei raggi verso destra
    public float offsetSinistro = 1f; //Moltiplicatore della deformazione dei raggi verso sinistra
    [ReadOnly] public float intensitaTotale; //Intensità condivisa da cui partono tutti i raggi

    public PoolSystem poolTocchi;
    public ToccoPlasmaBall[] tocchiPlasmaBall;
    public RaggioPlasma[] raggi;

    /// <summary>
    /// The pool's touches become the ball's fingers: each one is taken out of the pool and its ray
    /// draws from this controller.
    /// </summary>
    public void PoolTocchiInizializzato()
    {
        // Every pooled object is activated and must carry a ToccoPlasmaBall; a missing component
        // gives null and the Inizializza call below throws.
        tocchiPlasmaBall = new ToccoPlasmaBall[poolTocchi.oggettiPool.Length];
        for (int i = 0; i < tocchiPlasmaBall.Length; i++)
        {
            poolTocchi.oggettiPool[i].SetActive(true);
            tocchiPlasmaBall[i] = poolTocchi.oggettiPool[i].GetComponent<ToccoPlasmaBall>();
            tocchiPlasmaBall[i].raggio.Inizializza(this, tocchiPlasmaBall[i]);
        }
    }    


    public ToccoPlasmaBall PrendiToccoDaObject(GameObject gameObject)
    {
        for(int i=0; i<tocchiPlasmaBall.Length; i++)
        {
            // Matches by GameObject hash code in array order; a null argument throws here.
            if(tocchiPlasmaBall[i].gameObject.GetHashCode() == gameObject.GetHashCode())
                return tocchiPlasmaBall[i];
        }

        return null;
    }

    public RaggioPlasma TrovaRaggio(Vector3 posizioneTocco)
    {
        // Returns the first ray in array order within reach (inclusive), not the nearest: with two
        // rays in range the lower index wins, and an empty array gives null.
        for(int i=0; i<raggi.Length; i++)
        {
            var raggio = raggi[i];
            if(Vector3.Distance(raggio.transform.position, posizioneTocco) <= distanzaMassimaRaggi)
                return raggio;
        }

        return null;
    }

    int NumeroRaggiToccati()
    {
        int raggiToccati = 0;

        // Counts fingers, not distinct rays: two fingers on one ray add 2, so the result runs from
        // 0 to tocchiPlasmaBall.Length.
        for(int i=0; i<tocchiPlasmaBall.Length; i++)
        {
            var tocco = tocchiPlasmaBall[i];
            var raggio = TrovaRaggio(tocco.transform.position);

            if(raggio != null)
                raggiToccati++;
        }

        return raggiToccati;
    }

    void Update()
    {
        // Every ray is pulled toward its dim target first, and the next loop pulls touched rays
        // toward the highlighted one in the same frame, so a touched ray settles between the two;
        // with velocitaLerp 0.5, hidden 0 and highlighted 1, its x scale settles at 1/1.5, about
        // 0.67.
        for(int i=0; i<raggi.Length; i++)
        {
            var raggio = raggi[i];
            
            // The colour is written only when the lerp moves it beyond Color's equality tolerance,
            // so a settled ray stops being reassigned.
            if(raggi[i].colore != Color.Lerp(raggi[i].colore, raggi[i].coloreNonEvidenziato, velocitaLerp))
                raggi[i].colore = Color.Lerp(raggi[i].colore, raggi[i].coloreNonEvidenziato, velocitaLerp);
            raggio.transform.localScale = Vector3.Lerp(raggio.transform.localScale,
                                                        new Vector3(intensitaRaggiNascosti,
                                                                    raggio.transform.localScale.y,
                                                                    raggio.transform.localScale.z),
                                                        velocitaLerp);
        }

        for(int i=0; i<tocchiPlasmaBall.Length; i++)
        {
            var tocco = tocchiPlasmaBall[i];
            // A ray near several fingers is lerped once per finger, so it brightens faster.
            var raggio = TrovaRaggio(tocco.transform.position);

            if(raggio != null)
            {
                raggio.colore = Color.Lerp(raggio.colore, raggio.coloreEvidenziato, velocitaLerp);
                raggio.transform.localScale = Vector3.Lerp(raggio.transform.localScale,
                                                            new Vector3(intensitaRaggiEvidenziati,
                                                                        raggio.transform.localScale.y,
                                                                        raggio.transform.localScale.z),
                                                            velocitaLerp);
            }            
        }

        var raggiToccati = NumeroRaggiToccati();

        // The glow target is the share of fingers near a ray: 1 of 4 gives 0.25 of the way from
        // coloreLuceFioca to coloreLucePiena, and with no fingers the share is 0, the dim colour.
        if(luce.color != Color.Lerp(luce.color,
                                    Color.Lerp(coloreLuceFioca, coloreLucePiena, tocchiPlasmaBall.Length > 0 ? (float)raggiToccati / tocchiPlasmaBall.Length : 0f),
                                    velocitaLerpLuce))
        {
            luce.color = Color.Lerp(luce.color,
                                    Color.Lerp(coloreLuceFioca, coloreLucePiena, tocchiPlasmaBall.Length > 0 ? (float)raggiToccati / tocchiPlasmaBall.Length : 0f),
                                    velocitaLerpLuce);
        }

        // The glow's scale eases to a uniform intensitaDefault regardless of touches.
        if(luce.transform.localScale != Vector3.Lerp(luce.transform.localScale,
                                                    new Vector3(intensitaDefault, intensitaDefault, intensitaDefault),
                                                    velocitaLerpLuce))
        {
            luce.transform.localScale = Vector3.Lerp(luce.transform.localScale,
                                                    new Vector3(intensitaDefault, intensitaDefault, intensitaDefault),
                                                    velocitaLerpLuce);
        }

        // The arc of each finger on the glass is drawn toward it.
        for(int i=0; i<tocchiPlasmaBall.Length; i++)
        {
            if(tocchiPlasmaBall[i].isAttivo)
                tocchiPlasmaBall[i].Aggiorna(Time.deltaTime);
        }
    }

    /// <summary>
    /// tocco.touchable.gameObject must be one of tocchiPlasmaBall, since an unmatched object gives null here.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        this.PrendiToccoDaObject(tocco.touchable.gameObject).onPress();
    }

    public void OnKeep(Tocco tocco)
    {
        this.PrendiToccoDaObject(tocco.touchable.gameObject).onKeep();
    }

    public void OnRelease(Tocco tocco)
    {
        // Release is forwarded as onBack.
        this.PrendiToccoDaObject(tocco.touchable.gameObject).onBack();
    }
}
