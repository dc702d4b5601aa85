/*
 * Runs a pop-it toy. One frame after start, Start builds a BollaPopIt for each bubble object,
 * giving it a random-coloured material copy, a starting direction and, for the second half, a pair
 * of shadows. A finger press or drag picks the nearest bubble within reach and asks it to move one
 * step in the controller's current direction. The bubble tweens its blend shape and adds the step
 * to its stored value when done. Gira spins the container half a turn and flips that direction.
 */
using System;
using System.Collections;  
using System.Collections.Generic;  
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ControllerPopIt : MonoBehaviour
{
    [System.Serializable]
    public class BollaPopIt
    {
        public Direzione direzioneBolla;
        /// <summary>
        /// Step of the current press, plus or minus curvaPremuta.Evaluate(1); valoreAttuale is the
        /// sum of finished steps.
        /// </summary>
        public float valoreVoluto;
        public float valoreAttuale;
        [Header("Riferimenti")]
        public ControllerPopIt controller;
        public SkinnedMeshRenderer skinnedMesh;
        public GameObject gameObject;
        public bool isAnimando;

        /// <summary>
        /// Presses are ignored while the bubble is still animating, or once it is pushed all the way
        /// in that direction, and the method returns false.
        /// The chosen direction also becomes the controller's current direction.
        /// </summary>
        public bool Premi(Direzione direzione)
        {
            Debug.Log("Bolla premendo... " + direzione);
            if(isAnimando) 
                return false;
            // Both directions are stored before the limit check, so they change even when the
            // press is then refused.
            this.direzioneBolla = direzione;
            controller.direzioneAttuale = direzione;
            
            
            // Any direction other than Up or Down keeps valoreVoluto from the previous press.
            switch (direzione)
            {
                case Direzione.Up:                    
                    valoreVoluto = controller.curvaPremuta.Evaluate(1);
                    break;
                case Direzione.Down:                    
                    valoreVoluto = -controller.curvaPremuta.Evaluate(1);
                    break;
            }
            // With Evaluate(1) = 1 and valoreAttuale 0, Up gives |0+1| = 1, not above 1, so it
            // pops; a second Up gives 2 > 1 and is refused, while Down gives |1-1| = 0 and returns
            // the bubble to 0.
            if (Mathf.Abs(valoreAttuale + valoreVoluto) > Mathf.Abs(valoreVoluto))
                return false;
            isAnimando = true;
            BollaPremuta();
            return true;
        }
        void BollaPremuta()
        {
            float a = 1;
            Debug.Log("Inizio");
            AggiornaShape(a);
            // Tweens from 1 to 0. Once the tween completes, the step is added to valoreAttuale and
            // the bubble accepts presses again.
            DOTween.To(() => a, (float valore) =>
            {
                AggiornaShape(valore);
            }, 0, controller.durataAnimazioneBolla).OnComplete(() =>
            {
                Debug.Log("Finito");
                valoreAttuale += valoreVoluto;
                isAnimando = false;
            });
        }

        public void AggiornaShape(float valore)
        {
            // Weight runs from valoreAttuale*100 at valore 1 to (valoreAttuale+valoreVoluto)*100
            // at valore 0, so 0 and 1 give 0 to 100 on blend shape 0.
            skinnedMesh.SetBlendShapeWeight(0, (valoreAttuale + (valoreVoluto - (valoreVoluto * valore)))*100);
        }
    }

    [Header("Impostazioni")]
    public float raggioTocco;
    public Direzione direzioneAttuale;
    
    public float durataAnimazioneBolla;    
    public AnimationCurve curvaPremuta;
    public int bolleTotali;
    public Color[] colori;
    [Header("Stato")]
    [ReadOnly]
    [SerializeField] int bollePremute;
    [ReadOnly]
    [SerializeField] bool canTap;
    [Header("Riferimenti")]
    public GameObject[] bolleObj;
    public GameObject container;
    public GameObject bottoneGira;
    public Touchable touchable;
    public GameObject ombra;
    public Material materiale;
    public AudioClip[] suonoBolla;
    public AudioClip suonoGirata;
    [SerializeField] private BollaPopIt[] bolle;
    private bool isGirando;

    IEnumerator Start()
    {
        yield return null;
        
        bolle = new BollaPopIt[bolleObj.Length];
        for (int i = 0; i < bolleObj.Length; i++)
        {
            BollaPopIt bolla = new BollaPopIt();
            bolla.skinnedMesh = bolleObj[i].GetComponentInChildren<SkinnedMeshRenderer>();
            bolla.direzioneBolla = Direzione.Neutro;

            
            Renderer rend = bolleObj[i].GetComponentInChildren<Renderer>();
            // A separate material copy keeps each bubble's random colour from changing the others;
            // an empty colori throws on the index.
            rend.material = new Material(materiale);
            rend.material.color = colori[UnityEngine.Random.Range(0,colori.Length)];

            // From floor(bolleTotali/2) on, the shadow template takes the bubble's x and z scale,
            // moves to a mapped x and is cloned, and the clone moves to a mirror slot; with
            // bolleTotali 10 and i 5, the template goes to 0.75*8.5 = 6.375 and the clone to
            // -2.125.
            if(i
                >= 
                Math.Floor((float)bolleTotali/2))
            {
                Vector3 scalaOriginaleOmbra = ombra.transform.localScale;
                Vector3 scalaNuovaOmbra = bolleObj[i].transform.localScale;
                
                ombra.transform.localScale = new Vector3(scalaNuovaOmbra.x, scalaOriginaleOmbra.y, scalaNuovaOmbra.z);
                

                Vector3 posizioneNormaleOmbra = ombra.transform.localPosition;
                Vector3 posizioneNuovaOmbra = new Vector3(mapping(i,-bolleTotali,bolleTotali,0, 8.5f),posizioneNormaleOmbra.y,posizioneNormaleOmbra.z);
                ombra.transform.localPosition = posizioneNuovaOmbra;

                GameObject ombraClone = Instantiate(ombra, container.transform);

                Vector3 posizioneNuovaOmbraClone = new Vector3(mapping(i,-bolleTotali,bolleTotali,-8.5f, 0),posizioneNormaleOmbra.y,posizioneNormaleOmbra.z);
                ombraClone.transform.localPosition = posizioneNuovaOmbraClone;
            }

            bolla.controller = this;
            // Float halving here and Math.Floor above differ for odd counts: with 7 bubbles, i 3
            // gets a shadow yet starts Up.
            if(i < (((float)bolleTotali) / 2))
            {
                bolla.direzioneBolla = Direzione.Up;                
            }else
            {
                bolla.direzioneBolla = Direzione.Down;
            }

            bolla.gameObject = bolleObj[i];
            bolla.gameObject.layer = 11;
            bolle[i] = bolla;
        }
        float mapping(float value, float oldMin, float oldMax, float newMin, float newMax)
        {
            Debug.Log(value);
            return (value - oldMin)/(oldMax - oldMin) * (newMax - newMin) + newMin;
        }
    }
    
    public void BollaPremuta(BollaPopIt bolla)
    {
        bollePremute++;
    }

    public void Gira()
    {
        StartCoroutine(GiraCoroutine());
    }

    IEnumerator GiraCoroutine()
    {
        // A call while a turn runs ends at once, so repeated calls start no second turn.
        if(isGirando) yield break;
        AudioManager.Instance.Play(suonoGirata);
        isGirando = true;

        float gradiFinali = container.transform.rotation.eulerAngles.z - 180;
        float a = 0f;
        float durata = 2f;

        while(a < 1)
        {
            a += Time.deltaTime / durata;
            // The start is re-read from the current rotation each frame while a grows over durata
            // seconds, so the turn is quick early and slows near the end; the line after the loop
            // snaps to the exact target.
            container.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, container.transform.rotation.eulerAngles.z), Quaternion.Euler(0, 0, gradiFinali), a);

            yield return null;
        }

        container.transform.rotation = Quaternion.Euler(0, 0, gradiFinali);
        // Turned over, the bubbles are pressed from the other side.
        direzioneAttuale = direzioneAttuale == Direzione.Up ? Direzione.Down : Direzione.Up;
        isGirando = false;
    }

    private BollaPopIt PrendiBolla(Vector3 posizione)
    {
        List<BollaPopIt> bolleDistanti = new List<BollaPopIt>();
        foreach(BollaPopIt bolla in bolle)
        {
            if(Vector3.SqrMagnitude(bolla.gameObject.transform.position - posizione) <= raggioTocco)
            {                
                bolleDistanti.Add(bolla);
            }
        }

        if(bolleDistanti.Count == 0)
            return null;

        // Sorting by squared distance returns the nearest bubble in reach; none in reach gives
        // null.
        bolleDistanti.Sort((l, l2) => Vector3.SqrMagnitude(posizione - l.gameObject.transform.position)
                                        .CompareTo(Vector3.SqrMagnitude(posizione - l2.gameObject.transform.position)));
        return bolleDistanti[0];
    }   

    /// <summary>
    /// The bubble under the finger pops with a sound and is counted.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        var bolla = PrendiBolla(tocco.posizioneMondo);
        // Count and sound follow only a press that Premi accepted.
        if (bolla != null && bolla.Premi(direzioneAttuale))
        {
            BollaPremuta(bolla);
            AudioManager.Instance.Play(suonoBolla);
        }
    }

    public void OnKeep(Tocco tocco)
    {      
        // Dragging presses whatever bubble is under the finger, with no count or sound; isAnimando
        // and the limit check stop the same bubble retriggering.
        var bolla = PrendiBolla(tocco.posizioneMondo);
        Debug.Log(bolla);
        if(bolla != null)
            bolla.Premi(direzioneAttuale);
    }

    // A bubble pops on the press; lifting the finger leaves it as it is.
    public void OnRelease(Tocco tocco)
    {
    }

    void OnDrawGizmos()
    {
        // Editor gizmo of radius raggioTocco at the mouse position converted to world space.
        Gizmos.DrawWireSphere(Camera.main.ScreenToWorldPoint(Input.mousePosition), raggioTocco);
    }
}
