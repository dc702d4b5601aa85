/*
 * Runs one drag-and-drop jigsaw: pieces are scattered by tweens at start, picked by index, dragged
 * across a plane at fixed height, and on release either snapped into their matching slot or
 * dropped at a rest point. Pieces, slots and placed flags are parallel arrays sharing one index,
 * held in pezzoSelezionato, with 99 meaning none. The touch handlers expect PezzoSelezionato
 * before OnBeginDrag, OnDrag and OnRelease. Each snap checks the flags, and the last one ends the
 * puzzle, where numPuzzle chooses between GameManager calls and, for 11, a timed closing sequence.
 */
using System.Collections;
using UnityEngine;

public class Puzzle : MonoBehaviour
{
    /// <summary>
    /// Values 0 and 11 get their own ending in PuzzleFinito; any other value moves to the next
    /// puzzle.
    /// </summary>
    public int numPuzzle;
    /// <summary>
    /// Index into pezzi, incavi and pezziMessi; 99 is the no-selection value written after every
    /// release.
    /// </summary>
    public int pezzoSelezionato;
    public float sogliaIncastro;
    public AnimationCurve curvaIncastro;
    [Header("Stato Iniziale Pezzi")]
    public Transform[] pezzi;
    public Transform[] incavi;
    /// <summary>
    /// One flag per piece, cleared on shuffle and set on snap; its length, not that of pezzi,
    /// decides when CheckPezzi finishes the puzzle.
    /// </summary>
    public bool[] pezziMessi;
    public GameObject triggerOverlay;
    public Vector3[] posizioniCasuali;
    public AudioClip suonoPezzoMesso;
    public AudioClip suonoVittoria;
    public AudioClip suonoOtturatore;
    public Sprite[] spritePuzzle_1;
    public Sprite[] spritePuzzle_2;
    public Sprite[] spritePuzzle_3;
    public Sprite[] spritePuzzle_4;
    public Transform griglia;
    public SpriteRenderer flash;
    /// <summary>
    /// When true, the next Inizializza skips the shuffle once and clears it; PuzzleFinito sets it.
    /// </summary>
    public bool primaVolta = false;
    public Transform posizionePreso;
    public Transform posizioneAppoggiato;
    private bool isPezzoPreso = false;
    private MeshCollider[] pezziCollider;
    private int currentSortingOrder = 1; // Variabile per tenere traccia dell'ordine di rendering

    void Start()
    {
        // Colliders are cached by the same index as pezzi; a piece without a MeshCollider leaves a
        // null entry.
        pezziCollider = new MeshCollider[pezzi.Length];
        for (int i = 0; i < pezzi.Length; i++)
        {
            pezziCollider[i] = pezzi[i].GetComponent<MeshCollider>();
        }
        Inizializza(); Debug.Log("Inizializzazione Puzzle numero " + numPuzzle); // Assicurati che i valori siano impostati correttamente
    }

    void Inizializza()
    {
        if (!primaVolta)
        {
            pezzoSelezionato = 99;
            AudioManager.Instance.Play(suonoOtturatore);
            StartCoroutine(RiordinaCoroutine());
        }
        else
        {
            primaVolta = false;
        }
    }

    IEnumerator RiordinaCoroutine()
    {
        // Starts one full shuffle pass per piece, 0.1 s apart, so with 4 pieces four passes begin
        // at 0.3, 0.4, 0.5 and 0.6 s, each retargeting every piece.
        for (int i = 0; i < pezzi.Length; i++)
        {
            pezziMessi[i] = false;
            StartCoroutine(MescolaCoroutine());
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator MescolaCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < pezzi.Length; i++)
        {
            // Targets are drawn with replacement, so two pieces may head for the same spot;
            // posizioniCasuali must not be empty.
            int random = Random.Range(0, posizioniCasuali.Length);

            // Genera una rotazione casuale intorno all'asse Z
            Quaternion rotazioneCasuale = Quaternion.Euler(0, 0, Random.Range(0f, 360f));

            // Esegui le animazioni per posizione e rotazione
            LeanTween.moveLocal(pezzi[i].gameObject, posizioniCasuali[random], 5f)
                .setEase(curvaIncastro); // Usa una curva per una transizione fluida

            LeanTween.rotateLocal(pezzi[i].gameObject, rotazioneCasuale.eulerAngles, 5f)
                .setEase(curvaIncastro); // Anche la rotazione può essere fluida
        }
    }

    public void PezzoSelezionato(int pezzo)
    {
        // Ignored while a piece is held, or once this piece is placed, so the earlier selection
        // stays.
        if (!isPezzoPreso && pezzi[pezzo] != null && !pezziMessi[pezzo])
            pezzoSelezionato = pezzo;
    }

    private void DisattivaCollider()
    {
        for (int i = 0; i < pezziCollider.Length; i++)
        {
            // Flips each collider, so two calls restore the previous state.
            pezziCollider[i].enabled = !pezziCollider[i].enabled;
        }
    }

    private void AttivaCollider()
    {
            // Needs pezzoSelezionato to be a real piece index, not 99.
            pezziCollider[pezzoSelezionato].enabled = true;
    }

    /// <summary>
    /// The selected piece is taken up: another selection waits until it is let go.
    /// </summary>
    public void OnBeginDrag(Tocco tocco)
    {
        // With fewer than 100 pieces the 99 value makes this false, so a drag with nothing
        // selected does not lock selection.
        isPezzoPreso = pezzoSelezionato < pezzi.Length;
    }

    public void OnDrag(Tocco tocco)
    {
        // The depth passed is the camera's z negated, e.g. a camera at z = -10 projects at depth
        // 10; y is then pinned to 5 so the piece slides at a fixed height.
        Vector3 posTrascinata = Camera.main.ScreenToWorldPoint(new Vector3(tocco.posizioneSchermo.x, tocco.posizioneSchermo.y, Camera.main.transform.position.z * -1f));
        posTrascinata = new Vector3(posTrascinata.x, 5f, posTrascinata.z);
        // Applica il movimento direttamente se pezzoSelezionato è valido
        if (pezzoSelezionato <= pezzi.Length)
        {
            isPezzoPreso = true;
            pezzi[pezzoSelezionato].SetPositionAndRotation(posTrascinata, posizionePreso.rotation);
            pezzi[pezzoSelezionato].localScale = posizionePreso.localScale;

            // Assegna il nuovo ordine di rendering al pezzo trascinato
            SpriteRenderer sr = pezzi[pezzoSelezionato].GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                // Raised on every drag frame, not once per pick, so the piece moved last draws
                // over the rest; the counter is never reset.
                sr.sortingOrder = currentSortingOrder;
                currentSortingOrder++; // Incrementa l'ordine di rendering per il prossimo pezzo
            }
        }
    }

    public void OnRelease(Tocco tocco)
    {
        if (pezzoSelezionato <= pezzi.Length)
        {
            // Compares world positions: with sogliaIncastro 0.5, a drop 0.3 from the slot snaps
            // and one 0.8 away goes to the rest point.
            if (Vector3.Distance(incavi[pezzoSelezionato].position, pezzi[pezzoSelezionato].position) <= sogliaIncastro)
            {
                isPezzoPreso = false;
                // Copied because the flash callbacks run over the next 0.25 s, after
                // pezzoSelezionato has been set back to 99.
                int pezzoMesso = pezzoSelezionato;
                pezzi[pezzoSelezionato].position = incavi[pezzoSelezionato].position;
                pezzi[pezzoSelezionato].rotation = incavi[pezzoSelezionato].rotation;
                pezzi[pezzoSelezionato].localScale = incavi[pezzoSelezionato].localScale;
                LeanTween.value(0, 1.2f, 0.25f).setEase(curvaIncastro).setOnUpdate((float val) =>
                {
                    // Each piece needs a ShaderFlashController whose material exposes _Flash; both
                    // tweens start together and write the same property.
                    pezzi[pezzoMesso].GetComponent<ShaderFlashController>().mat.SetFloat("_Flash", val);
                });
                LeanTween.value(1.2f, 0, 0.25f).setEase(curvaIncastro).setOnUpdate((float val) =>
                {
                    pezzi[pezzoMesso].GetComponent<ShaderFlashController>().mat.SetFloat("_Flash", val);
                });

                AudioManager.Instance.Play(suonoPezzoMesso);
                // Marked before CheckPezzi so the piece just placed counts toward completion.
                pezziMessi[pezzoSelezionato] = true;
                CheckPezzi();
                pezzoSelezionato = 99;
                flash.color = new Vector4(1, 1, 1, 1);
                LeanTween.alpha(flash.gameObject, 0f, 1f);
                griglia.GetComponent<MeshRenderer>().material.SetTextureOffset("_EmissiveColorMap", new Vector2(0f, 0f));
            }
            else
            {
                isPezzoPreso = false;
                // A miss drops the piece at the shared rest point but gives it its slot's rotation
                // and scale; its flag stays false, so it can be selected again.
                pezzi[pezzoSelezionato].position = posizioneAppoggiato.position;
                pezzi[pezzoSelezionato].rotation = incavi[pezzoSelezionato].rotation;
                pezzi[pezzoSelezionato].localScale = incavi[pezzoSelezionato].localScale;
                pezzoSelezionato = 99;
            }
        }
    }

    private void CheckPezzi()
    {
        // Stops at the first unplaced piece; an empty array finishes at once.
        for (int v = 0; v < pezziMessi.Length; v++)
        {
            if (!pezziMessi[v])
            {
                return;
            }
        }
        PuzzleFinito();
    }

    private void PuzzleFinito()
    {
        triggerOverlay.SetActive(false); griglia.GetComponent<MeshRenderer>().material.SetTextureOffset("_EmissiveColorMap", new Vector2(0f, 0.5f));
        primaVolta = true;
        AudioManager.Instance.Play(suonoVittoria);
        switch (numPuzzle)
        {
            case 0:
                GameManager.Instance.aperturaPuzzle_Scomparsa(gameObject);
                break;
            case 11:
                // The coroutine waits 5 s while these one-second tweens fade the first two child
                // images of the PowerBar and slide the timer; CloseScreen is called without
                // waiting for any of them.
                StartCoroutine(PuzzleFinitoCoroutine());
                GameObject Timer = GameObject.FindObjectOfType<ProgressBar>().gameObject;
                GameObject PowerPuzzle = GameObject.FindAnyObjectByType<PowerBar>().transform.GetChild(0).gameObject;
                GameObject PulsanteAttacco = GameObject.FindAnyObjectByType<PowerBar>().transform.GetChild(1).gameObject;
                LeanTween.value(PulsanteAttacco, 1f, 0f, 1f).setOnUpdate((float val) =>
                {
                    PulsanteAttacco.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, val);
                }).setEase(LeanTweenType.easeInOutCubic);
                LeanTween.value(PowerPuzzle, 1f, 0f, 1f).setOnUpdate((float val) =>
                {
                    PowerPuzzle.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, val);
                }).setEase(LeanTweenType.easeInOutCubic);
                // The timer bar slides from its local X, the one the update writes.
                LeanTween.value(Timer.transform.localPosition.x, -1285f, 1f).setOnUpdate((float val) =>
                {
                    Vector3 newPos = Timer.transform.localPosition;
                    newPos.x = val; // Imposta la nuova coordinata X
                    Timer.transform.localPosition = newPos; // Applica la nuova posizione
                }).setEase(LeanTweenType.easeInOutCubic);
                Debug.Log("Partita Finita");
                GameManager.Instance.CloseScreen(gameObject);
                break;
            default:
                GameManager.Instance.nextPuzzle();
                break;
        }
    }

    IEnumerator PuzzleFinitoCoroutine()
    {
        // Gives the one-second tweens started in PuzzleFinito time to finish first.
        yield return new WaitForSeconds(5f);
        GameObject menu = GameObject.FindGameObjectWithTag("Menu");
        GameObject cameraEsplosa = GameObject.Find("CameraBackground (Esplosione)");

        // Everything below runs only when an object tagged Menu exists; otherwise only a log line
        // is written.
        if (menu != null)
        {
            cameraEsplosa.GetComponent<ConfigurableJoint>().connectedBody = null;
            Debug.Log("Scomparsa Menu");
            yield return new WaitForSeconds(0.25f);
            LeanTween.moveLocal(menu, new Vector3(0f, -5000f, 0f), 1f);
            yield return new WaitForSeconds(.5f);

            // Scales the main camera's object 50-fold over 3 s while its first child's particle
            // system and that object's AudioSource play.
            LeanTween.scale(Camera.main.gameObject, new Vector3(50, 50, 50), 3f);
            Camera.main.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            Camera.main.transform.GetChild(0).GetComponent<ParticleSystem>().GetComponent<AudioSource>().Play();

            yield return new WaitForSeconds(1f);
            // Each light is found by name again on every update while its intensity falls to 0
            // over 3 s.
            LeanTween.value(GameObject.Find("LightPuzzle").GetComponent<Light>().intensity, 0f, 3f).setOnUpdate((float val) =>
            {
                GameObject.Find("LightPuzzle").GetComponent<Light>().intensity = val;
            }); LeanTween.value(GameObject.Find("PointLight").GetComponent<Light>().intensity, 0f, 3f).setOnUpdate((float val) =>
            {
                GameObject.Find("PointLight").GetComponent<Light>().intensity = val;
            });
            yield return new WaitForSeconds(0.5f);
            if (GameObject.FindGameObjectWithTag("Riscatta") != null)
            {
                LeanTween.moveLocal(GameObject.FindGameObjectWithTag("Riscatta"), new Vector3(0f, 0f, 0f), 0.5f).setEase(LeanTweenType.easeInOutCubic);
            }
            GameObject.Find("Poi").SetActive(true);
        }
        else
        {
            Debug.Log("Warning: Menu not found");
        }
    }

    [ContextMenu("Test Finito")]
    public void Flash()
    {
        LeanTween.value(0f, 1f, 3f).setEase(LeanTweenType.easeInOutCubic).setOnUpdate((float val) =>
        {
            flash.color = new Color(1f, 1f, 1f, val);
        }).setOnComplete(() => GameManager.Instance.nextPuzzle());
    }

    private void SetInput(bool val)
    {    
        // true turns off the Sky Plane collider and the grid's vertex colours, swaps which of the
        // fifth and sixth children of the pieces' parent is shown, and shows this object's seventh
        // to ninth children.
        if (val)
        {
            GameObject.Find("Sky Plane").GetComponent<Collider>().enabled = false;
            griglia.GetComponent<MeshRenderer>().material.SetFloat("_UseVertexColors", 0f);
            pezzi[0].parent.GetChild(4).gameObject.SetActive(false);
            pezzi[0].parent.GetChild(5).gameObject.SetActive(true);
            transform.GetChild(6).gameObject.SetActive(true);
            transform.GetChild(7).gameObject.SetActive(true);
            transform.GetChild(8).gameObject.SetActive(true);
        }
        else
        {
            // The false branch reverses the child and vertex-colour changes but leaves the Sky
            // Plane collider as it is.
            griglia.GetComponent<MeshRenderer>().material.SetFloat("_UseVertexColors", 1f);
            pezzi[0].parent.GetChild(4).gameObject.SetActive(true);
            pezzi[0].parent.GetChild(5).gameObject.SetActive(false);
            transform.GetChild(6).gameObject.SetActive(false);
            transform.GetChild(7).gameObject.SetActive(false);
            transform.GetChild(8).gameObject.SetActive(false);
        }
    }

    public void Ripeti()
    {
        GameObject piattoVincitore = GameObject.FindGameObjectWithTag("PiattoVincitore");
        // Loops ping-pong between the current scale and 1.1 with no end; each call starts another
        // such tween.
        LeanTween.scale(piattoVincitore, new Vector3(1.1f, 1.1f, 1.1f), 0.25f)
            .setEase(LeanTweenType.easeInOutSine)
            .setLoopPingPong(); // Ridimensionamento continuo
    }
}
