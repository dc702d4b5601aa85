/*
 * Builds a grid of sequin objects and lets a touch point (myTrans) sweep over them, flipping the
 * sequins it passes and easing a reflection sprite along behind it. Tocca turns touch handling on.
 * Each Update then decays accelerazione and moves myTrans under the finger, adding each step to
 * accelerazione. The trigger callbacks collect the sequins the touch point meets in
 * listaSequinToccati and give each one a rotation target through OrientaSequin, while FixedUpdate
 * scales and turns those sequins. FinisciTratto turns touch handling off and starts a coroutine
 * that eases myTrans back and then empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;

public class Sequin : MonoBehaviour
{
    public GameObject prefabSequin;
    /// <summary>
    /// Root transforms of the sequins the touch point has entered, in order of entry. FixedUpdate
    /// turns each one toward the entry after it.
    /// </summary>
    public List<Transform> listaSequinToccati;
    public Transform direzioneOrientatoInBasso;
    public Transform direzioneOrientatoInAlto;
    public Transform myTrans;
    [Header("angoli rettangolo (upp-sx ; butt-dx) dove posso spawnare i pezzi")]
    public Transform angoloAltoSx;
    public Transform angoloBassoDx;
    
    /// <summary>
    /// Caps the number of sequins Genera makes and sets the size of listaSequin.
    /// </summary>
    private int numeroSequin = 500;
    private GameObject[] listaSequin;
    public float gapTraRighe = 1;
    public float distanzaTraFili = 1;
    public Transform containerSequin;
    public Color colore;
    public Color[] coloriCausali;

    public float sogliaY = 0.1f;
    public float dampingRotazione = 0.5f;

public float velocitaFinisciTratto = 2.0f;
public float velocitaLerp = 15f;
public float raggioSequin = 0.02f;

public Material materialeSequin;

/// <summary>
/// Position of myTrans the last time Update saw it move. FixedUpdate leaves alone any sequin within
/// sogliaY of this point.
/// </summary>
private Vector3 oldPosizioneTocco = Vector3.zero;
public AudioClip suonoSequin;

[Header("riflessi")]
public Transform riflesso;
public SpriteRenderer riflessoSprite;
/// <summary>
/// Alpha of the reflection sprite. OnPress resets it to 0 and MuoviTrigger raises it by 4 per
/// second, so it reaches 1 after about 0.25 s.
/// </summary>
private float trasparenzaRiflesso;
private float altezzaRiflesso;
/// <summary>
/// Running sum of the touch point's recent moves. It decays toward zero every frame, and the sign
/// of its y picks the flip direction in OnTriggerExit.
/// </summary>
private Vector3 accelerazione;

private Vector3 wantedPos = Vector3.zero;
private Vector3 oldTransPosition;
private bool isTouching = false;
public float diametroTrigger = 0.5f;

private bool vibra = false;
private float timerVibra = 0;
public float sogliaVibra = 0.005f;

    // Start is called before the first frame update
    public void Start()
    {
        Genera();
    }

    [ContextMenu("Rigenera")]
    public void Rigenera()
    {
        Cancella();
        Genera();
    }

    /// <summary>
    /// Fills the rectangle between angoloAltoSx and angoloBassoDx with sequins facing up, rows
    /// gapTraRighe apart and distanzaTraFili between sequins, numeroSequin at most, each in
    /// colore or one of coloriCausali at random.
    /// </summary>
    public void Genera()
    {
        listaSequin = new GameObject[numeroSequin];
        int n = 0;
        // Rows run from the top corner down and columns run left to right. Both loops stop once n
        // reaches numeroSequin, so the array is never overrun. A zero or negative step leaves x or
        // y inside the bounds, and then only that cap ends the loop.
        for (float y = angoloAltoSx.position.y; y >= angoloBassoDx.position.y && n < numeroSequin; y -= gapTraRighe)
            for (float x = angoloAltoSx.position.x; x <= angoloBassoDx.position.x && n < numeroSequin; x += distanzaTraFili)
            {
                GameObject sequin = Instantiate(prefabSequin, new Vector3(x, y, containerSequin.position.z), direzioneOrientatoInAlto.rotation, containerSequin);
                // The creation time lets OrientaSequin turn newly made sequins at a different
                // speed from older ones.
                sequin.GetComponent<GestitoreSequin>().timerSequinGenerato = Time.time;
                Color coloreSequin = coloriCausali.Length > 0 ? coloriCausali[Random.Range(0, coloriCausali.Length)] : colore;
                foreach (Renderer renderer in sequin.GetComponentsInChildren<Renderer>())
                    renderer.material = new Material(materialeSequin) { color = coloreSequin };
                listaSequin[n++] = sequin;
            }
    }

    // Update is called once per frame
    void Update()
    {
        MuoviTrigger();
        // RilevaToccoNellaZona moves myTrans at the end of Update, so the move is seen here on the
        // next frame. The reflection is then given a rotation target and made fully opaque.
        if (oldTransPosition != myTrans.position)
        {
            oldPosizioneTocco = myTrans.position;
            oldTransPosition = myTrans.position;
            // Precondition: riflesso, like any sequin passed to OrientaSequin, needs a
            // GestitoreSequin on its parent.
            OrientaSequin(riflesso, 1);
            riflessoSprite.color = new Color(1,1,1,1);

        }

        // With velocitaLerp 15 at 60 fps the factor is 0.25, so about 75% of accelerazione is left
        // after each frame.
        accelerazione = Vector3.Lerp (accelerazione, Vector3.zero, velocitaLerp * Time.deltaTime);
        
        // Only y differs from myTrans. After a downward stroke accelerazione.y is negative, so
        // wantedPos sits above the touch point. FinisciTrattoCoroutine later pulls myTrans back
        // toward it.
        wantedPos = myTrans.transform.position - accelerazione;
        wantedPos.z = myTrans.transform.position.z;
        wantedPos.x = myTrans.transform.position.x;

        // While vibra is false, the else branch runs every frame and eases the reflection toward
        // this object.
        if (vibra && timerVibra >= 0) timerVibra -= Time.deltaTime;
        else
        {
                riflesso.transform.position = Vector3.Lerp(riflesso.transform.position, transform.position, velocitaLerp * Time.deltaTime);
                riflessoSprite.color = new Color(1, 1, 1, trasparenzaRiflesso);      
        }

        // Input is read after wantedPos is computed, so this frame's move counts toward the next
        // frame's values.
        if (isTouching) RilevaToccoNellaZona();
    }

    private void MuoviTrigger()
    {
        if(trasparenzaRiflesso < 1)
            trasparenzaRiflesso += Time.deltaTime * 4;
        else
            trasparenzaRiflesso = 1;
             // Runs every frame, outside the if/else, so the sprite always shows the current fade
             // value unless Update overrides it.
             riflessoSprite.color = new Color(1, 1, 1, trasparenzaRiflesso);

    }
    
    private void FixedUpdate()
    {
        if (isTouching)
        {
            for (var i = 0; i < listaSequinToccati.Count; i++)
            {
                if (!listaSequinToccati[i].gameObject.activeSelf) continue;
                // Sequins within sogliaY of the last touch position are neither scaled nor turned.
                if (Vector3.Distance(listaSequinToccati[i].position, oldPosizioneTocco) <= sogliaY) continue;

                try
                {
                    Vector3 posizioneSequin = listaSequinToccati[i].position;
                    // The clamp keeps the index in range. With 3 entries, i = 2 reads entry 2
                    // itself.
                    Vector3 posizioneUltimaSequinKeep = listaSequinToccati[Mathf.Clamp(i + 1, 0, listaSequinToccati.Count - 1)].position;
                    Vector3 posizioneTrigger = myTrans.position;
        
                    float distanza = Vector3.Distance(posizioneSequin, posizioneUltimaSequinKeep);
                    float distanzaTrigger = Vector3.Distance(posizioneSequin, posizioneTrigger);
        
                    //Se l'oggetto è all'interno del range del trigger
                    if (distanzaTrigger <= diametroTrigger)
                    {
                        // The scale shrinks toward the ratio of distance to trigger size. For
                        // example, a distance of 0.25 with diametroTrigger 0.5 gives a target of
                        // 0.5. Inside FixedUpdate, Time.deltaTime returns the fixed step.
                        listaSequinToccati[i].localScale = Vector3.Lerp(
                            listaSequinToccati[i].localScale,
                            new Vector3(distanzaTrigger / diametroTrigger, distanzaTrigger / diametroTrigger,
                                distanzaTrigger / diametroTrigger), 20 * Time.deltaTime);
                    }
                    else
                    {
                        listaSequinToccati[i].localScale = Vector3.Lerp(listaSequinToccati[i].localScale, new Vector3(1,1,1), 20 * Time.deltaTime);
                    }
        
                    Debug.DrawLine(posizioneSequin, posizioneUltimaSequinKeep, Color.white, 10f);

                    // Each sequin faces the next one in the list, with Vector3.back as up. The
                    // last entry turns at twice the rate.
                    if (i != listaSequinToccati.Count - 1)
                        listaSequinToccati[i].rotation = Quaternion.Slerp(listaSequinToccati[i].rotation, Quaternion.LookRotation(posizioneUltimaSequinKeep - posizioneSequin, Vector3.back), velocitaLerp * Time.deltaTime); 
                    else
                        listaSequinToccati[i].rotation = Quaternion.Slerp(listaSequinToccati[i].rotation, Quaternion.LookRotation(posizioneUltimaSequinKeep - posizioneSequin, Vector3.back), velocitaLerp * Time.deltaTime * 2);

                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Moves the touch point (myTrans) under the finger, inside the sequins' rectangle, adding the
    /// step to accelerazione.
    /// </summary>
    private void RilevaToccoNellaZona()
    {
        Touch[] tocchi = CalveNor.Shared.Utils.InputUtil.touches;
        if (tocchi.Length == 0) return;
        Camera telecamera = Camera.main;
        // Depth is measured along the camera's forward axis, so ScreenToWorldPoint returns a point
        // at the touch point's distance from the camera.
        float profondita = Vector3.Dot(myTrans.position - telecamera.transform.position, telecamera.transform.forward);
        Vector3 punto = telecamera.ScreenToWorldPoint(new Vector3(tocchi[0].position.x, tocchi[0].position.y, profondita));
        punto.x = Mathf.Clamp(punto.x, angoloAltoSx.position.x, angoloBassoDx.position.x);
        // The y bounds are reversed compared with x because the lower corner holds the smaller y.
        punto.y = Mathf.Clamp(punto.y, angoloBassoDx.position.y, angoloAltoSx.position.y);
        accelerazione += punto - myTrans.position;
        myTrans.position = punto;
    }

    private float CoordinataZ(Transform trans, bool invertita = false)
    {
        // Returns the local z Euler angle, which Unity gives in the range 0–360 degrees.
        return trans.localEulerAngles.z;
    }

    /// <summary>
    /// Destroys every sequin in listaSequinToccati and empties the list. Rigenera then builds a
    /// fresh grid.
    /// </summary>
    public void Cancella()
    {
        foreach (Transform sequin in listaSequinToccati)
        {
            Destroy(sequin.gameObject);
        }

        listaSequinToccati.Clear();
    }

    /// <summary>
    /// Puts the touch point under the finger and lets the reflection fade in again.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        myTrans.position = new Vector3(tocco.posizioneMondo.x, tocco.posizioneMondo.y, myTrans.position.z);
        trasparenzaRiflesso = 0;
    }

    public void Tocca(Tocco tocco)
    {
        riflesso.position = transform.position;

        // Syncing oldTransPosition stops Update from treating the starting position as a move.
        oldTransPosition = myTrans.position;
        
        isTouching = true;
    }
    
    
    public void FinisciTratto(Tocco tocco)
    {
        // The coroutine starts from the current position. Clearing isTouching stops both input
        // reading and FixedUpdate's processing.
        StartCoroutine(FinisciTrattoCoroutine(myTrans.position));
        isTouching = false;
    }

    IEnumerator FinisciTrattoCoroutine(Vector3 pos)
    {
        oldTransPosition = transform.position;
        // Only x and z are replaced, so y stays as the last Update left it: the touch y minus
        // accelerazione.y.
        wantedPos.z = transform.position.z;
        wantedPos.x = transform.position.x;

        bool fatto = false;

        while (!fatto)
        {
            pos = Vector2.Lerp(pos, wantedPos, velocitaFinisciTratto * Time.deltaTime);
            myTrans.position = pos;

            // Once within 0.001 of the target, the reflection snaps to myTrans and the loop ends
            // after one more frame.
            if(Vector3.Distance(myTrans.position, wantedPos) < 0.001f)
            {
                riflesso.transform.position = myTrans.position;
                fatto = true;
            }
            yield return null;
        }
        
        // The list is emptied only after the touch point settles, so sequins entered on the way
        // back are dropped too.
        listaSequinToccati.Clear();
    }
    
    void OnTriggerEnter(Collider other)
    {
        // Only colliders with a GestitoreSequin above them count. The parent is stored, and a
        // duplicate is ignored.
        if (other.GetComponentInParent<GestitoreSequin>() != null && !listaSequinToccati.Contains(other.transform.parent))
        {
          listaSequinToccati.Add(other.transform.parent);
          // Entering a sequin always sends it to the lower pose.
          OrientaSequin(other.transform, 1);
        }
    }


    /// <summary>
    /// A sequin the touch point leaves flips the way the stroke goes: to the lower pose on a
    /// stroke downward, to the upper one otherwise.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponentInParent<GestitoreSequin>() == null) return;
        OrientaSequin(other.transform, accelerazione.y < 0 ? 1 : -1);
        AudioManager.Instance.PlayWithRandomPitch(suonoSequin);
    }
    
    //***********************************
    // Orientando i sequin laterali dritti
    public void OrientaSequin(Transform sequin, int direzione)
    {
        // A direzione of 0 or more picks the lower pose at dampingRotazione. A negative one picks
        // the upper pose at a third of that value.
        var rotazioneOttimale = direzioneOrientatoInBasso.rotation;
        float velocitaRotazione = dampingRotazione;

        if (direzione < 0)
        {
            rotazioneOttimale = direzioneOrientatoInAlto.rotation;
            velocitaRotazione /= 3;
        }

        var tempoGenerazioneSequin = Time.time - sequin.GetComponentInParent<GestitoreSequin>().timerSequinGenerato;
        var percentualeCompletamentoFrase = (tempoGenerazioneSequin - 0) / (20 - 0);
        // The duration blends from 1 at creation to velocitaRotazione over 20 s. With damping 0.5,
        // a 10 s old sequin gets Lerp(1, 0.5, 0.5) = 0.75. Mathf.Lerp clamps t, so older sequins
        // keep 0.5.
        var velocitaRotazioneSequinGenerato = Mathf.Lerp(1f, velocitaRotazione, percentualeCompletamentoFrase);
        
        // The start is the parent's current local rotation, the target is the world rotation of
        // the reference transform, and the timer restarts at 0.
        sequin.parent.GetComponent<GestitoreSequin>().partenzaRotazioneSmooth = sequin.parent.localRotation;
        sequin.parent.GetComponent<GestitoreSequin>().arrivoRotazioneSmooth = rotazioneOttimale;
        sequin.parent.GetComponent<GestitoreSequin>().timerRotazioneSmooth = 0f;
        sequin.parent.GetComponent<GestitoreSequin>().timerMassimoRotazioneSmooth = velocitaRotazioneSequinGenerato;
    }
}
