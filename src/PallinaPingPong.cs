/*
 * Drives a ping-pong ball along Bezier curves played by a tween and keeps the score. Each physics
 * step advances the ball, finds touched colliders with an overlap sphere, and passes a newly
 * touched Collisore's type to Collisione. For rackets, border and table, Collisione queues the
 * current curve in the tween and builds a new CurvaBezier. A floor hit scores a point and resets.
 * Collisione reads colliderToccato and racchettaCheHaColpito, which FixedUpdate sets just before
 * calling it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PallinaPingPong : MonoBehaviour
{
    [Header("Stato")]
    [ReadOnly]
    public Vector3 direzione;
    [ReadOnly]
    public Vector3 velocita;

    [Space()]
    public float tempoAnimazioneIniziale;
    [Delayed]
    public float tempoAnimazione;

    [Space()]
    public bool inServizio;

    [Space()]
    [Header("Riferimenti Traiettoria Servizio")]
    public Transform bezierPuntoIniziale;
    public Transform bezierManigliaPuntoIniziale;
    public Transform bezierManigliaPuntoFinale;
    public Transform bezierPuntoFinale;

    [Space()]
    [Header("Varie Fisica Palla")]
    [Range(0.01f,0.5f)]
    public float raggioPallina = 0.23f;
    public float modificatoreDirezione;
    public float modificatorePotenza;
    public float coefficienteRimbalzo;
    public float altezzaArco;
    public AnimationCurve curvaAnimazione;
    [Header("Collisioni")]
    public LayerMask layerMaskCollisori;


    [Space()]
    [Header("Coordinate")]
    public Transform puntoCentraleCampoNord;
    public Transform puntoCentraleCampoSud;
    public Transform posizioneServizioSUD;
    public Transform posizioneServizioNORD;

    [Space()]
    [Header("Racchette")]
    public Racchetta racchettaSud;
    public Racchetta racchettaNord;

    public float coordinataPavimento;

    public TextMesh scrittaPunti;

    public AudioClip suonoPerso;
    public AudioClip suonoPunto;
    [Header("Suoni")]
	public AudioClip[] suoniPallina;

    int puntiSud = 0;
    int puntiNord = 0;

    [Space()]
    [SerializeField][ButtonInspector]
    bool inspector_bottone_13;




    /// <summary>
    /// Found among the children in Start and switched off for one physics step by
    /// PulisciTrailCoroutine.
    /// </summary>
    private TrailRenderer trailRenderer;


    #region Varie
    private Tween tweenPallina;

    /// <summary>
    /// Holds the previous step's collider, so a contact that lasts several steps is handled only
    /// once.
    /// </summary>
    Collider oldColliderToccato;
    Collider colliderToccato;
    /// <summary>
    /// OverlapSphere returns a new array each step, which replaces this initial one.
    /// </summary>
    Collider[] colliderToccati = new Collider[5];

    Vector3 oldPosizione;



    /// <summary>
    /// Set after Collisione returns, so inside Collisione it still holds the type handled before
    /// this one.
    /// </summary>
    [SerializeField]TipoCollisore ultimoCollisoreCheHaColpito;
    CurvaBezier traiettoria;
    [SerializeField]Racchetta racchettaCheHaColpito;
    #endregion

    private void Awake()
    {
        // Created in Awake so that FixedUpdate, Collisione and the gizmos find it ready.
        tweenPallina = new Tween { gameObject = gameObject, transform = transform };
    }

    private void Start()
    {
        trailRenderer = GetComponentInChildren<TrailRenderer>();
    }

    /// <summary>
    /// Moves the ball along traiettoria while the tween plays, then hands the first collider it
    /// newly touches (a Collisore; a racket's names the racket that hit) to Collisione.
    /// </summary>
    private void FixedUpdate()
    {
        oldPosizione = transform.position;
        if (traiettoria != null && !tweenPallina.inPausa)
            transform.position = tweenPallina.Avanza(traiettoria, Time.fixedDeltaTime);
        // This is the displacement over one step: 0.02 units moved in a 0.02 s step gives 1
        // unit/s. It is zero while paused or with no trajectory.
        velocita = (transform.position - oldPosizione) / Time.fixedDeltaTime;

        colliderToccati = Physics.OverlapSphere(transform.position, raggioPallina, layerMaskCollisori);
        // Array.Find takes the first collider that has a Collisore and yields null when none does;
        // any other touched colliders are ignored this step.
        colliderToccato = System.Array.Find(colliderToccati, c => c.GetComponent<Collisore>() != null);
        if (colliderToccato != null && colliderToccato != oldColliderToccato)
        {
            Collisore collisore = colliderToccato.GetComponent<Collisore>();
            if (collisore.tipoCollisore == TipoCollisore.RacchettaSud || collisore.tipoCollisore == TipoCollisore.RacchettaNord)
                racchettaCheHaColpito = colliderToccato.GetComponentInParent<Racchetta>();
            Collisione(collisore.tipoCollisore);
            ultimoCollisoreCheHaColpito = collisore.tipoCollisore;
        }
        oldColliderToccato = colliderToccato;
    }

    public void Collisione(TipoCollisore tipoCollisione)
    {
        switch (tipoCollisione)
        {
            case TipoCollisore.RacchettaNord:
            case TipoCollisore.RacchettaSud:
                // GetVelocita is set to the distance between the racket's direzionePrecedente,
                // used as a point, and the touched collider's position.
                racchettaCheHaColpito.GetVelocita = Vector3.Distance(racchettaCheHaColpito.direzionePrecedente, colliderToccato.transform.position);

                // This is how far the ball moved in the last step, used below to scale the start
                // tangent.
                float arcoTraiettoria = Vector3.Distance(oldPosizione, transform.position);

				// With a 0.02 s fixed step, the factor 0.02 × 50 is 1, so the dot product is
				// GetVelocita × (up.x + up.y + up.z), taken along the racket's up axis.
				Vector3 proiezioneVelocitaSuVettoreNormale = Vector3.Dot(racchettaCheHaColpito.transform.up, racchettaCheHaColpito.GetVelocita*Time.fixedDeltaTime*50*Vector3.one) * racchettaCheHaColpito.transform.up;

				// The first term always points from the south racket toward the north one,
				// whichever racket hit. modificatoreDirezione 0 keeps that axis, and 1 uses the
				// direction from the collider to the ball.
				direzione = Vector3.Lerp(-(racchettaSud.transform.position - racchettaNord.transform.position).normalized, (transform.position - colliderToccato.transform.position).normalized, modificatoreDirezione);

                Vector3 direzionePartenza = racchettaCheHaColpito.direzionePrecedente;

                // The racket's last direction is kept as the start tangent. A projection above
                // 0.0185, or a zero previous direction as before the first hit, uses the new
                // direzione instead.
                if (proiezioneVelocitaSuVettoreNormale.magnitude > 0.0185 || racchettaCheHaColpito.direzionePrecedente.magnitude == 0)
                    direzionePartenza = direzione;

                tweenPallina.Pausa();
                tweenPallina.Add(ref traiettoria);
            
                // The new curve starts along direzionePartenza scaled by arcoTraiettoria. It heads
                // along direzione with strength GetVelocita × modificatorePotenza, rises by
                // altezzaArco and drops to coordinataPavimento.
                traiettoria = new CurvaBezier(direzionePartenza*arcoTraiettoria, direzione, racchettaCheHaColpito.GetVelocita * modificatorePotenza, altezzaArco, transform.position.y - coordinataPavimento);
                tweenPallina.PlayTween();

                

                // Saved on the racket so its next hit can reuse it as the start tangent.
                racchettaCheHaColpito.direzionePrecedente = direzione;

                break;
            case TipoCollisore.BorderPallina:

                // A border piece is skipped when the type handled just before was also a border,
                // so adjacent pieces don't reflect the ball twice.
                if (ultimoCollisoreCheHaColpito != TipoCollisore.BorderPallina)
                {
                    Vector3 puntoContatto = colliderToccato.transform.position;
                    Vector3 pivot = colliderToccato.transform.parent.position;

                    pivot.y = transform.position.y;

                    // Example: ball at y = 1 and parent at (0, 5, 0), so pivot becomes (0, 1, 0).
                    // A contact at (2, 1, 0) gives normal (1, 0, 0), and direzione (1, 0, 1)
                    // reflects to (-1, 0, 1).
                    Vector3 normale = (puntoContatto - pivot).normalized;

                    direzione = Vector3.Reflect(direzione, normale).normalized;


                    // Zeroing y after normalizing keeps the course flat, and can leave direzione
                    // shorter than 1.
                    direzione.y = 0;

                    tweenPallina.Pausa();
                    tweenPallina.Add(ref traiettoria);
                    // The new length is the trajectory length times coefficienteRimbalzo: 4 × 0.8
                    // gives 3.2. Unlike a table bounce, it gets no arc height or drop.
                    traiettoria = new CurvaBezier(direzione, direzione, traiettoria.lunghezza * coefficienteRimbalzo);
                    tweenPallina.PlayTween();
                }
                break;

            case TipoCollisore.Tavolo:
                // A bounce on the table of a ball in flight: it flies on along direzione, on a shorter
                // arc that comes down to the floor.
                if (traiettoria == null) break;
                tweenPallina.Pausa();
                tweenPallina.Add(ref traiettoria);
                traiettoria = new CurvaBezier(direzione, direzione, traiettoria.lunghezza * coefficienteRimbalzo, altezzaArco, transform.position.y - coordinataPavimento);
                tweenPallina.PlayTween();
                break;

            case TipoCollisore.Terra:
                CadutaTerra();
                break;
        }
    }

    private void CadutaTerra()
    {
        // The sign of destinazione.y picks the scorer. A positive value scores for south, a
        // negative one for north, and exactly zero scores nothing and leaves the ball as it is.
        if (traiettoria.destinazione.y > 0)
            PuntoSUD();
        else if (traiettoria.destinazione.y < 0)
            PuntoNORD();
    }

    void PuntoSUD()
    {
        // The score is checked before the increment: at 2–2 suonoPunto plays, at 3–2 suonoPerso.
        AudioManager.Instance.Play(puntiSud == puntiNord ? suonoPunto : suonoPerso);
        puntiSud++;

        AggiornaPunteggio();
        ResettaPallina();
    }

    void PuntoNORD()
    {
        AudioManager.Instance.Play(puntiSud == puntiNord ? suonoPunto : suonoPerso);
        puntiNord++;
        AggiornaPunteggio();
        ResettaPallina();
    }

    void AggiornaPunteggio()
    {
        // Shows south then north, with five spaces between: "3     1".
        scrittaPunti.text = $"{puntiSud}     {puntiNord}";
    }

    public void ResettaPallina()
    {
        // With traiettoria null, FixedUpdate stops moving the ball until a new curve is set.
        traiettoria = null;

        tweenPallina.Prossimo();

        StartCoroutine(ResettaPallinaCoroutine());
    }

    IEnumerator ResettaPallinaCoroutine()
    {
        // The serve is set up only after the next physics step has finished.
        yield return new WaitForFixedUpdate();



        inServizio = true;

        direzione = Vector3.zero;

        velocita = Vector3.zero;



        // A zero-length curve lasting tempoAnimazioneIniziale is queued first, then traiettoria.
        tweenPallina.Add(new CurvaBezier(Vector3.zero, Vector3.zero, 0), tempoAnimazioneIniziale);
        tweenPallina.Add(ref traiettoria);

        // Both GetInVector3 calls use parameter 0 on curves built from the serve points; the
        // second, made after ManigliaLanciando, sets the final position.
        transform.position = TipoTween.Parabola.GetInVector3(bezierPuntoIniziale.position,
			bezierPuntoIniziale.position, posizioneServizioSUD.position,
			bezierPuntoIniziale.position, posizioneServizioSUD.position + Vector3.up * 2,
			0);

        tweenPallina.ManigliaLanciando();

        transform.position = TipoTween.Parabola.GetInVector3(bezierPuntoIniziale.position,
			posizioneServizioSUD.position, posizioneServizioSUD.position,
			posizioneServizioSUD.position + Vector3.up * 2, posizioneServizioSUD.position + Vector3.up * 2,
			0);



        tweenPallina.curvaAnimazione = TipoTween.Parabola;

        // From here on, the tween uses the Parabola curve with 0.2 s steps.
        tweenPallina.durataSingoloPasso = 0.2f;

        tweenPallina.PlayTween();
    }

    void OnDrawGizmos()
    {
        if (tweenPallina != null)
            for (int i = 0; i < tweenPallina.curve.Count; i++)
            {


                // In each curve, the first point is cyan, the last green and the rest blue. A
                // one-point curve shows green, because the last-point check runs second.
                for (int j = 0; j < tweenPallina.curve[i].Vettori.Count; j++)
                {
                    Gizmos.color = Color.blue;

                    if (j == 0)
                        Gizmos.color = Color.cyan;
                    if (j == tweenPallina.curve[i].Vettori.Count - 1)
                        Gizmos.color = Color.green;

                    Gizmos.DrawSphere(tweenPallina.curve[i].Vettori[j], 0.05f);
                }
            }
    }



	void PulisciTrail()
	{
		StartCoroutine(PulisciTrailCoroutine());
	}

	IEnumerator PulisciTrailCoroutine()
	{
		// Switching the trail off for one physics step clears the segments it has drawn so far.
		trailRenderer.enabled = false;
		yield return new WaitForFixedUpdate();
		trailRenderer.enabled = true;
	}
}
