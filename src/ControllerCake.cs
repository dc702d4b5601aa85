/*
 * Lets the player decorate a 3D cake by touch, using one of five tools: piped cream, toppings,
 * fruit, cake colour and an eraser. Touch input arrives through OnPress, OnKeep and OnRelease,
 * which raycast from the main camera onto the layerCollider surfaces and branch on
 * strumentoCorrente. Cream strokes become SplineMesh splines that are extruded into meshes. Each
 * stroke is tracked in listaSplineCreate until the eraser removes it or the total piped length
 * reaches distanzaMassimaPanna. Toppings play particle bursts and fruit is spawned through
 * SpawnerOggetti, both gated on DOTween having no tweens targeting this component. The UI button
 * handlers switch the tool, open or close the SelettoreElementi pickers and write colours and
 * matcap settings into the shared cake and cream materials.
 */
using DG.Tweening;
using SplineMesh;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllerCake : MonoBehaviour
{
    [Space(5)]
    [Header("Panna:")]

    public StrumentoCorrente strumentoCorrente;
    [Header("Impostazioni:")]
    public float distanzaMinimaNodo;
    /// <summary>
    /// Tip scale target: while it is below 1, the first node added in OnKeep raises it to 1 and
    /// tweens this transform's scale to 1 over 0.33 s.
    /// </summary>
    public float scalaPuntaPanna;
    public LayerMask layerCollider;

    public int colorePannaIniziale;
    public int coloreTortaIniziale;

    public float velocitaSvuotamento;
    /// <summary>
    /// Cap on distanzaPercorsaCursorePannaTotale. AggiungiNodo treats the cap as reached once the
    /// total is within 0.01 of it.
    /// </summary>
    public float distanzaMassimaPanna;
    public int maxAllowedNodes;
    public int maxAllowedFruit;

    /// <summary>
    /// Sum of the node counts of every spline in listaSplineCreate, recomputed from scratch on each
    /// AggiungiNodo.
    /// </summary>
    [ReadOnly]
    public int nodesCreated;
    [ReadOnly]
    public int fruitCreated;

    [SerializeField, LineHorizontalStackable]
    private bool inspector_lineaOrizzontale_43;

    [Space(5)]
    [Header("Riferimenti panna:")]

    public Transform containerSpline;
    public Material materialePanna;
    public Material materialePannaSaccapoche;
    public Mesh meshShape;
    public Transform cursorePanna;
    public AudioSource suonoPanna;
    public SpawnerOggetti spawnerSpruzzoPanna;
    public ParticleSystem particellaSpruzzoPanna;

    public SelettoreElementi selettoreColoriPanna;
    public Sprite iconaSelettoreColori;

    public Transizione transizioneSaccapoche;
    public Transform saccapoche;
    public AudioClip suonoTroppaPanna;

    public Transizione avvisoTroppaPanna;
    public Transizione avvisoTroppaFrutta;

    /// <summary>
    /// Index into colori for new cream strokes. CreaSpline reads it when it tints a new mesh.
    /// </summary>
    private int colorePannaCorrente;
    private Material[] materialiPanna;

    [SerializeField, LineHorizontalStackable]
    private bool inspector_lineaOrizzontale_69;

    [Space(5)]
    [Header("Topping:")]

    public TipoTopping toppingCorrente;

    public SelettoreElementi selettoreTopping;
    public Sprite iconaToppingCioccolato;
    public Sprite iconaToppingSprinkles;
    public Sprite iconaToppingNocciola;
    public ParticleSystem particelleToppingSprinkles;
    public ParticleSystem particelleToppingNocciole;
    public ParticleSystem particelleToppingCioccolato;
    private ParticleSystem.MainModule mainParticelleToppingSprinkles;
    private ParticleSystem.MainModule mainParticelleToppingNocciole;
    private ParticleSystem.MainModule mainParticelleToppingCioccolato;
    public Transform transformParticelleTopping;

    [SerializeField, LineHorizontalStackable]
    private bool inspector_lineaOrizzontale_73;

    [Space(5)]
    [Header("Frutta:")]

    public TipoFrutta fruttaCorrente;
    
    /// <summary>
    /// Per-fruit spawn radius. The fruit branch of OnKeep lifts each piece this far off the surface
    /// and keeps pieces at least four radii apart.
    /// </summary>
    public float raggioFragola;
    public float raggioCiliegia;
    public float raggioMirtillo;

    public SelettoreElementi selettoreFrutta;
    public SpawnerOggetti spawnerCiliegie;
    public SpawnerOggetti spawnerFragole;
    public SpawnerOggetti spawnerMirtilli;
    public Sprite iconaFruttaCiliegie;
    public Sprite iconaFruttaFragole;
    public Sprite iconaFruttaMirtilli;
    public ParticleSystem particelleSpawnObject;

    /// <summary>
    /// Index into colori of the cake colour. SelezionaColoreTorta does nothing when asked for this
    /// same index again.
    /// </summary>
    private int coloreTortaCorrente;

    [SerializeField, LineHorizontalStackable]
    private bool inspector_lineaOrizzontale_721;

    /// <summary>
    /// The colori palette below is shared by cream and cake: both SelezionaColorePanna and
    /// SelezionaColoreTorta index it, so any index passed in must lie in 0..colori.Length-1.
    /// </summary>
    [Space(5)]
    [Header("Colore Torta:")]

    public Color[] colori;

    public SelettoreElementi selettoreColoriTorta;
    public Material materialeTorta;
    public ParticleSystem particelleColoreTorta;

    public Camera cameraTop;
    public Camera cameraMain;

    [SerializeField, LineHorizontalStackable]
    private bool inspector_lineaOrizzontale_78;

    [Space(5)]
    [Header("Glassa")]

    public bool isShiny;

    public Texture2D matcapShiny;
    public Texture2D matcapOpaca;
    public Color coloreBottoneShiny;
    public Color coloreBottoneOpaco;
    public ParticleSystem particelleShiny;

    [Space(5)]
    [Header("Gomma")]

    public float raggioGomma;
    /// <summary>
    /// Moved onto the touched surface, 0.1 along its normal, each time the eraser branch of OnKeep
    /// runs.
    /// </summary>
    public Transform colliderGomma;

    [Space(5)]
    [Header("Transform torta:")]

    public Transform torta;
    public Camera telecamera;

    [Space(5)]
    [Header("Riferimenti UI:")]

    public Transform selettoreUI;
    public Image bottonePanna;
    public Image bottoneTopping;
    public Image bottoneFrutta;
    public Image bottoneColoreTorta;
    public Image bottoneShiny;
    public Image bottoneGomma;

    [SerializeField, LineHorizontalStackable]
    private bool inspector_lineaOrizzontale_62;

    [Space(5)]
    [Header("Suoni:")]

    public AudioClip suonoShiny;
    public AudioClip suonoOpaco;
    public AudioSource suonoTopping;
    public AudioClip suonoCambioColore;
    public AudioClip[] suonoSpawnOggetti;
    public AudioClip[] suonoGomma;

    [SerializeField, LineHorizontalStackable]
    private bool inspector_lineaOrizzontale_123;

    [SerializeField, ButtonInspector]
    private bool inspector_bottone_191;

    #region varie variabili

    /// <summary>
    /// Spline receiving nodes during the current cream stroke. It is null between strokes, and
    /// CreaSpline creates it lazily on the next press or node.
    /// </summary>
    private SplineContainer splineCorrente;
    /// <summary>
    /// Every cream stroke still alive, in creation order. The eraser removes entries one at a time.
    /// DistruggiTutteMeshSpline and LowMemory replace the whole list.
    /// </summary>
    private List<SplineContainer> listaSplineCreate;
    /// <summary>
    /// Last surface point used. The cream branch measures node spacing from it, the fruit branch
    /// measures spawn spacing from it, and the eraser aims its second raycast at it.
    /// </summary>
    private Vector3 posizioneUltimoNodo;
    
    /// <summary>
    /// Set on every press and cleared by OnRelease, so a second OnPress during the same touch is
    /// forwarded to OnKeep.
    /// </summary>
    private bool isPressed;

    private float distanzaPercorsaCursorePanna;

    /// <summary>
    /// Grows by 0.1 per new spline and is tweened by CreaSpline. AggiungiNodo compares it with
    /// distanzaMassimaPanna.
    /// </summary>
    [SerializeField, ReadOnly]
    private float distanzaPercorsaCursorePannaTotale;
    /// <summary>
    /// Distance between the last two node positions, set by AggiungiNodo and zeroed by CreaSpline.
    /// </summary>
    private float deltaPosizioneCursorePanna;

    [SerializeField, ReadOnly]
    private int indiceNodoCorrente;

    [SerializeField, ReadOnly]
    private float riempimentoPannaSaccapoche;
    [SerializeField, ReadOnly]
    private float riempimentoPannaSaccapocheVoluto;

    /// <summary>
    /// Previous node position, used only to compute deltaPosizioneCursorePanna.
    /// </summary>
    private Vector3 posizioneCursorePannaFramePrecedente;
    
    #endregion

    /// <summary>
    /// Active tool selected by the buttons. OnKeep has branches for Panna, Topping, Frutta and
    /// Gomma only, so while ColoreTorta is active a drag does nothing.
    /// </summary>
    public enum StrumentoCorrente
    {
        Panna,
        Topping,
        Frutta,
        ColoreTorta,
        Gomma
    }

    public enum TipoTopping
    {
        Cioccolato,
        Sprinkles,
        Nocciola
    }

    public enum TipoFrutta
    {
        Ciliegie,
        Fragole,
        Mirtilli
    }

    /// <summary>
    /// Groups the GameObject created by CreaSpline with the three SplineMesh components added to
    /// it, so later code can reach them without repeated GetComponent calls.
    /// </summary>
    [System.Serializable]
    public class SplineContainer
    {
        public GameObject gameObject;
        public Spline spline;
        public SplineSmoother splineSmoother;
        public SplineExtrusion splineExtrusion;
    }

    public class NodoSplineCake
    {
        public Vector3 posizioneSpawn;
        public Vector3 posizioneVoluta;
    }

    /// <summary>
    /// Tween on distanzaPercorsaCursorePannaTotale. CreaSpline kills the previous one before
    /// starting a new one, so at most one runs.
    /// </summary>
    private DG.Tweening.Tween tweenSuonoPanna;

    /// <summary>
    /// Destroys the GameObject of every tracked spline, skipping null entries, then starts a fresh
    /// empty list. When the list is null, nothing happens.
    /// </summary>
    private void LowMemory()
    {
        if (listaSplineCreate != null)
        {
            for (int a = 0; a < listaSplineCreate.Count; a++)
            {
                if (listaSplineCreate[a] != null)
                    Destroy(listaSplineCreate[a].gameObject);
            }

            listaSplineCreate = new List<SplineContainer>();
        }
    }

    /// <summary>
    /// Runs as a coroutine so that the button handlers fire only after a short wait rather than in
    /// the first frame. The calls run in a fixed order and only the handlers that call
    /// SelezionaStrumento change the tool. BottoneGommaPremuto runs last, so the eraser is the tool
    /// active at start, while cherries and chocolate are preselected as the fruit and topping.
    /// </summary>
    private IEnumerator Start()
    {
        inspector_bottone_191 = false;

        listaSplineCreate = new List<SplineContainer>();

        yield return new WaitForSeconds(0.01f);

        BottonePannaPremuto();
        BottoneColoreTortaPremuto();
        BottoneFruttaCiliegiePremuto();
        BottoneToppingCioccolatoPremuto();
        BottoneGommaPremuto();
    }

    /// <summary>
    /// Starts a touch. Only the cream tool acts on the first press: it creates a stroke, drops its
    /// first node and plays spray and sound. Any press arriving while isPressed is still set is
    /// handled as a drag.
    /// </summary>
    public void OnPress(Tocco tocco)
    {
        SelettoreElementi.AttivaTutti = true;

        if (!isPressed)
        {
            if (strumentoCorrente == StrumentoCorrente.Panna)
            {
                if (splineCorrente == null)
                    splineCorrente = CreaSpline();

                var mousePos = tocco.posizioneSchermo;

                // Vector3.zero is the miss value of PrendiPuntoSuperficieColpita, so a hit exactly
                // at the world origin is treated as no hit. The same check appears in every tool
                // branch.
                if (PrendiPuntoSuperficieColpita(mousePos) != Vector3.zero)
                {
                    cursorePanna.position = PrendiPuntoSuperficieColpita(mousePos) + (PrendiNormaleSuperficieColpita(mousePos) * 0.1f);
                    posizioneUltimoNodo = PrendiPuntoSuperficieColpita(mousePos);

                    posizioneCursorePannaFramePrecedente = posizioneUltimoNodo;

                    AggiungiNodo(posizioneUltimoNodo, cursorePanna.forward, cursorePanna.up);

                    // The bound is drawn again on every iteration. The loop always runs at least
                    // once and never more than three times.
                    for (int i = 0; i < Random.Range(1, 4); i++)
                    {
                        PrendiSpawner().Instantiate(cursorePanna.position, cursorePanna.rotation);
                    }

                    // Forces every tween targeting this component to its end value at once, so the
                    // topping, fruit and eraser branches, which wait for no such tweens, are not
                    // held back.
                    var tweens = DOTween.TweensByTarget(this, false);

                    if (tweens != null)
                    {
                        for (int i = 0; i < tweens.Count; i++)
                        {
                            tweens[i].Complete();
                        }
                    }

                    if (suonoSpawnOggetti.Length > 0)
                    {
                        suonoPanna.PlayOneShot(suonoSpawnOggetti[Random.Range(0, suonoSpawnOggetti.Length)]);
                    }
                }
            }
        }
        else
        {
            OnKeep(tocco);
        }

        isPressed = true;
    }

    /// <summary>
    /// Handles a held touch for the current tool. Each branch raycasts the screen point and acts
    /// only when the surface is hit.
    /// </summary>
    public void OnKeep(Tocco tocco)
    {
        #region panna
        if (strumentoCorrente == StrumentoCorrente.Panna)
        {
            // AGGIUNTA NUOVO NODO

            var mousePos = tocco.posizioneSchermo;

            // Measured even on a miss, but used only inside the hit branch below.
            var distanza = Vector3.Distance(posizioneUltimoNodo, PrendiPuntoSuperficieColpita(mousePos));

            var posizioneRaycast = PrendiPuntoSuperficieColpita(mousePos);
            var normaleSuperficieColpita = PrendiNormaleSuperficieColpita(mousePos);

            // On a hit, the nozzle eases toward a point 0.1 above the surface. Lerp's factor is
            // tocco.velocita * 15 and clamps at 1. For example, velocita 0.02 moves the nozzle 30%
            // of the way per call, and any value of 1/15 or more snaps it.
            if (posizioneRaycast != Vector3.zero)
            {
                // imposta posizione puntale panna

                cursorePanna.position = Vector3.Lerp(cursorePanna.position, PrendiPuntoSuperficieColpita(mousePos) + (normaleSuperficieColpita * 0.1f), tocco.velocita * 15);

                // aggiunta nodo

                if (distanza > distanzaMinimaNodo)
                {
                    // Only the first node after the scale drops below 1 starts the "taglia" tween,
                    // and the IsTweening check keeps a second one from stacking.
                    if (scalaPuntaPanna < 1)
                    {
                        scalaPuntaPanna = 1;

                        if (!DOTween.IsTweening("taglia"))
                            transform.DOScale(scalaPuntaPanna, 0.33f).SetId("taglia");
                    }

                    // The node uses the live surface normal, unlike OnPress, which passes
                    // cursorePanna.up.
                    AggiungiNodo(posizioneRaycast, cursorePanna.forward, normaleSuperficieColpita);

                    for (int i = 0; i < Random.Range(1, 4); i++)
                    {
                        PrendiSpawner().Instantiate(cursorePanna.position, cursorePanna.rotation);
                    }

                    var tweens = DOTween.TweensByTarget(this, false);

                    if (tweens != null)
                    {
                        for (int i = 0; i < tweens.Count; i++)
                        {
                            tweens[i].Complete();
                        }
                    }

                    if (suonoSpawnOggetti.Length > 0)
                    {
                        suonoPanna.PlayOneShot(suonoSpawnOggetti[Random.Range(0, suonoSpawnOggetti.Length)]);
                    }
                }
            }
            else
            {
                // This is the miss case, where PrendiPuntoSuperficieColpita returned Vector3.zero.
                // The ray therefore runs from the camera toward the world origin, and the nozzle
                // is parked 0.1 above whatever layerCollider surface it meets within 1000 units.
                var posizioneCamera = Camera.main.transform.position;
                var direzioneRaycastPannaPosizioneVoluta = (PrendiPuntoSuperficieColpita(tocco.posizioneSchermo)) - posizioneCamera;

                Ray raycastPanna = new Ray(posizioneCamera, direzioneRaycastPannaPosizioneVoluta.normalized);

                if (Physics.Raycast(raycastPanna, out RaycastHit hit, 1000, layerCollider))
                {
                    cursorePanna.position = hit.point + hit.normal * 0.1f;
                }
            }
        }
        #endregion

        #region topping
        else if (strumentoCorrente == StrumentoCorrente.Topping)
        {
            // Toppings fire only on a surface hit and only while no tween targets this component.
            var mousePos = tocco.posizioneSchermo;

            if (PrendiPuntoSuperficieColpita(mousePos) != Vector3.zero)
            {
                var tweens = DOTween.TweensByTarget(this, false);

                if (tweens == null || tweens != null && tweens.Count == 0)
                {
                    var raycastPosition = PrendiPuntoSuperficieColpita(mousePos);

                    if (toppingCorrente == TipoTopping.Cioccolato)
                    {
                        // Chocolate is cleared and replayed at the hit point. Unlike the other two
                        // toppings, it is not reparented or activated.
                        if (particelleToppingCioccolato)
                            particelleToppingCioccolato.Clear();

                        if (particelleToppingCioccolato)
                        {
                            particelleToppingCioccolato.transform.position = raycastPosition;
                            particelleToppingCioccolato.Play(true);
                        }
                    }
                    else if (toppingCorrente == TipoTopping.Sprinkles)
                    {
                        if (particelleToppingSprinkles)
                        {
                            // The system is detached before being moved so the new position is set
                            // in world space. It is then reattached under
                            // transformParticelleTopping after Play.
                            particelleToppingSprinkles.transform.SetParent(null);

                            particelleToppingSprinkles.gameObject.SetActive(true);
                            particelleToppingSprinkles.Clear();

                            particelleToppingSprinkles.transform.position = raycastPosition + transform.up.normalized * 0.005f;
                            particelleToppingSprinkles.Play(true);

                            particelleToppingSprinkles.transform.SetParent(transformParticelleTopping);
                        }
                    }
                    else if (toppingCorrente == TipoTopping.Nocciola)
                    {
                        if (particelleToppingNocciole)
                        {
                            particelleToppingNocciole.transform.SetParent(null);

                            particelleToppingNocciole.gameObject.SetActive(true);
                            particelleToppingNocciole.Clear();

                            particelleToppingNocciole.transform.position = raycastPosition;
                            particelleToppingNocciole.Play(true);

                            particelleToppingNocciole.transform.SetParent(transformParticelleTopping);
                        }
                    }
                }
            }
        }
        #endregion

        #region frutta
        else if (strumentoCorrente == StrumentoCorrente.Frutta)
        {
            // Spawns one fruit per accepted drag step, offset from the surface by the fruit's
            // radius.
            var mousePos = tocco.posizioneSchermo;
            var raycastPosition = PrendiPuntoSuperficieColpita(mousePos);
            var normaleSuperficieColpita = PrendiNormaleSuperficieColpita(mousePos);

            if (raycastPosition != Vector3.zero)
            {
                // The radius is chosen by fruit type: Ciliegie uses raggioCiliegia, Fragole uses
                // raggioFragola, and any other value uses raggioMirtillo.
                var raggioSpawn = fruttaCorrente == TipoFrutta.Ciliegie ? raggioCiliegia : fruttaCorrente == TipoFrutta.Fragole ? raggioFragola : raggioMirtillo;

                var distanza = Vector3.Distance(raycastPosition, posizioneUltimoNodo);
                var distanzaMinima = raggioSpawn * 4;

                Vector3 raycastPositionNonAllineato;

                // While this transform's x scale is below 0.9, each call adds 180 degrees to its z
                // rotation. The fruit below is spawned with that rotation.
                if (transform.localScale.x < 0.9f)
                {
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z + 180);
                }

                // A hit far from the last spawn is pulled back toward it by distanzaMinima. For
                // example, with radius 0.05 the minimum is 0.2. At distance 0.5 the Lerp factor is
                // 0.4, which lands 0.2 from the hit and 0.3 from the last spawn. Hits within the
                // minimum are used as they are.
                if (distanza > distanzaMinima)
                    raycastPositionNonAllineato = Vector3.Lerp(raycastPosition, posizioneUltimoNodo, (Mathf.Clamp01(distanzaMinima / distanza)));
                else
                    raycastPositionNonAllineato = raycastPosition;

                Vector3 posizioneSpawn;

                RaycastHit rayhit;

                // The ray starts one unit below the hit along the normal and casts back out along
                // it to read the surface normal there. If that ray misses, the fruit sits directly
                // on the pulled-back point.
                if (Physics.Raycast(raycastPosition - normaleSuperficieColpita, normaleSuperficieColpita, out rayhit, Mathf.Infinity, layerCollider))
                {
                    posizioneSpawn = raycastPositionNonAllineato + rayhit.normal.normalized * raggioSpawn;
                }
                else
                {
                    posizioneSpawn = raycastPositionNonAllineato;
                }

                var tweens = DOTween.TweensByTarget(this, false);

                // Spawning is skipped while any tween targets this component, and in that case
                // posizioneUltimoNodo is left unchanged.
                if (tweens == null || tweens != null && tweens.Count == 0)
                {
                    if (fruttaCorrente == TipoFrutta.Ciliegie)
                        spawnerCiliegie.Instantiate(posizioneSpawn, transform.rotation);
                    else if (fruttaCorrente == TipoFrutta.Fragole)
                        spawnerFragole.Instantiate(posizioneSpawn, transform.rotation);
                    else if (fruttaCorrente == TipoFrutta.Mirtilli)
                        spawnerMirtilli.Instantiate(posizioneSpawn, transform.rotation);

                    // Completes any tweens targeting this component, as the cream branch does
                    // after a node.
                    var tweens2 = DOTween.TweensByTarget(this, false);

                    if (tweens2 != null)
                    {
                        for (int i = 0; i < tweens2.Count; i++)
                        {
                            tweens2[i].Complete();
                        }
                    }

                    if (suonoSpawnOggetti.Length > 0)
                    {
                        suonoTopping.PlayOneShot(suonoSpawnOggetti[Random.Range(0, suonoSpawnOggetti.Length)]);
                    }

                    // The unshifted hit is stored rather than the spawn point, so the next spacing
                    // check measures from where the finger was.
                    posizioneUltimoNodo = raycastPosition;
                }
            }
        }
        #endregion

        #region gomma
        else if (strumentoCorrente == StrumentoCorrente.Gomma)
        {
            // Eraser: moves colliderGomma to the touch and deletes whatever cream it can reach.
            var mousePos = tocco.posizioneSchermo;

            if (PrendiPuntoSuperficieColpita(mousePos) != Vector3.zero)
            {
                var tweens = DOTween.TweensByTarget(this, false);

                if (tweens == null || tweens != null && tweens.Count == 0)
                {
                    var raycastPosition = PrendiPuntoSuperficieColpita(mousePos) + PrendiNormaleSuperficieColpita(mousePos) * 0.1f;

                    colliderGomma.position = raycastPosition;

                    // DeselezionaTutti(null) dims and disables every tool button, so only the
                    // eraser button is re-enabled.
                    DeselezionaTutti(null);
                    bottoneGomma.enabled = true;

                    // Pushes the new colliderGomma position to the physics scene now, so the
                    // raycasts below see it in this same call.
                    Physics.SyncTransforms();

                    Ray rayCamera = Camera.main.ScreenPointToRay(tocco.posizioneSchermo);

                    // The first ray finds a point on the "Controllo" layer within 10 units of the
                    // camera. The second casts up to 2 units from that point toward
                    // posizioneUltimoNodo, on any layer.
                    if (Physics.Raycast(rayCamera, out RaycastHit rayHitCamera, 10, LayerMask.GetMask("Controllo")))
                        if (Physics.Raycast(rayHitCamera.point, posizioneUltimoNodo - rayHitCamera.point, out RaycastHit hit, 2))
                        {
                            // A hit on an object tagged "Nodo" removes the whole stroke whose
                            // Spline sits on that object's grandparent. It is taken out of
                            // listaSplineCreate first, then destroyed immediately. If the Spline
                            // is not in the list, nothing is destroyed.
                            if (hit.transform.CompareTag("Nodo"))
                            {
                                var scriptSplineMesh = hit.transform.parent.parent.GetComponent<SplineMesh.Spline>();

                                for (int i = 0; i < listaSplineCreate.Count; i++)
                                {
                                    if (scriptSplineMesh == listaSplineCreate[i].spline)
                                    {
                                        listaSplineCreate.RemoveAt(i);
                                        DestroyImmediate(scriptSplineMesh.gameObject);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Any other hit removes a single node from the nearest parent
                                // Spline, namely the SplineNode found on the hit's grandparent.
                                var splineColpita = hit.transform.GetComponentInParent<SplineMesh.Spline>();

                                if (splineColpita != null)
                                    splineColpita.RemoveNode(hit.transform.parent.parent.GetComponent<SplineMesh.SplineNode>());
                            }
                        }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Ends the stroke. Clearing splineCorrente makes the next cream press start a new spline
    /// instead of extending this one.
    /// </summary>
    public void OnRelease(Tocco tocco)
    {
        distanzaPercorsaCursorePanna = 0;

        splineCorrente = null;

        isPressed = false;
        indiceNodoCorrente = 0;
    }

    // utility

    public Vector3 PrendiPuntoSuperficieColpita(Vector2 posizionePixel)
    {
        // Casts from Camera.main through the pixel, with no length limit, against layerCollider
        // only. It returns the hit point, or Vector3.zero on a miss.
        Ray camRay = Camera.main.ScreenPointToRay(posizionePixel);

        if (Physics.Raycast(camRay, out RaycastHit rayHit, Mathf.Infinity, layerCollider))
        {
            return rayHit.point;
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Runs the same raycast again and returns the normal, or Vector3.zero on a miss. Callers that
    /// add it to a point then get no offset.
    /// </summary>
    public Vector3 PrendiNormaleSuperficieColpita(Vector2 posizionePixel)
    {
        Ray camRay = Camera.main.ScreenPointToRay(posizionePixel);

        if (Physics.Raycast(camRay, out RaycastHit rayHit, Mathf.Infinity, layerCollider))
        {
            return rayHit.normal;
        }
        else
        {
            return Vector3.zero;
        }
    }

    // spline

    private SplineContainer CreaSpline()
    {
        // Builds a new cream stroke. It resets the stroke's distance tracking, creates a child
        // GameObject with mesh, renderer, spline, smoother and extrusion components, and registers
        // the new spline in listaSplineCreate.
        posizioneCursorePannaFramePrecedente = posizioneUltimoNodo;

        distanzaPercorsaCursorePanna = 0;
        deltaPosizioneCursorePanna = 0;

        // The object is named after the current nodesCreated total.
        var mesh = new GameObject(nodesCreated.ToString(), typeof(MeshFilter), typeof(MeshRenderer), typeof(SplineMesh.Spline), typeof(SplineSmoother), typeof(SplineExtrusion));

        mesh.transform.parent = containerSpline;

        var scriptSplineMesh = mesh.GetComponent<SplineMesh.Spline>();
        var scriptSmoother = mesh.GetComponent<SplineSmoother>();
        var scriptExtrusion = mesh.GetComponent<SplineExtrusion>();

        // The node list is replaced before the first node is added, so the Count check below is
        // always true for a new spline.
        scriptSplineMesh.nodes = new List<SplineNode>();

        // Twelve-point cross-section profile, symmetric about x = 0. The four upper corners move
        // by up to ±0.01 on both axes and the four outer lower points widen by up to 0.01, so each
        // stroke's profile differs slightly.
        scriptExtrusion.shape.points = new Vector2[12];

        scriptExtrusion.shape.points[00] = new Vector2(-0.0550000f + Random.Range(-0.01f, 0.01f), 0.0729000f + Random.Range(-0.01f, 0.01f));
        scriptExtrusion.shape.points[01] = new Vector2(-0.0182500f, 0.1007200f);
        scriptExtrusion.shape.points[02] = new Vector2(+0.0182500f, 0.1007200f);
        scriptExtrusion.shape.points[03] = new Vector2(+0.0550000f + Random.Range(-0.01f, 0.01f), 0.0729000f + Random.Range(-0.01f, 0.01f));

        scriptExtrusion.shape.points[04] = new Vector2(-0.0425000f, -0.0716600f);
        scriptExtrusion.shape.points[05] = new Vector2(-0.0375000f, -0.0716600f);

        scriptExtrusion.shape.points[06] = new Vector2(+0.0375000f, -0.0716600f);
        scriptExtrusion.shape.points[07] = new Vector2(+0.0425000f, -0.0716600f);

        scriptExtrusion.shape.points[08] = new Vector2(-0.0425000f - Random.Range(0, 0.01f), -0.0841600f);
        scriptExtrusion.shape.points[09] = new Vector2(-0.0375000f - Random.Range(0, 0.01f), -0.0841600f);

        scriptExtrusion.shape.points[10] = new Vector2(+0.0375000f + Random.Range(0, 0.01f), -0.0841600f);
        scriptExtrusion.shape.points[11] = new Vector2(+0.0425000f + Random.Range(0, 0.01f), -0.0841600f);

        // The spline gets the same shape object as the extrusion, and Rebuild regenerates the mesh
        // from it.
        scriptSplineMesh.shape2D = scriptExtrusion.shape;
        scriptExtrusion.Rebuild();

        // Reading .material gives the renderer its own material instance, tinted with the current
        // cream colour. That instance is then replaced by the materials array assigned below.
        mesh.GetComponent<MeshRenderer>().material = materialePanna;
        mesh.GetComponent<MeshRenderer>().material.SetVector("_Color", colori[colorePannaCorrente]);

        // The array holds materialePanna and materialePannaSaccapoche in that order, skipping
        // whichever is unassigned.
        var listaMateriali = new List<Material>();

        if (materialePanna)
            listaMateriali.Add(materialePanna);

        if (materialePannaSaccapoche)
            listaMateriali.Add(materialePannaSaccapoche);

        mesh.GetComponent<MeshRenderer>().materials = listaMateriali.ToArray();

        var spline = new SplineContainer()
        {
            gameObject = mesh,
            spline = scriptSplineMesh,
            splineSmoother = scriptSmoother,
            splineExtrusion = scriptExtrusion
        };

        // Seeds the stroke with one node at posizioneUltimoNodo, with direction and normal
        // pointing straight up.
        if (scriptSplineMesh.nodes.Count == 0)
        {
            var node = new SplineNode(posizioneUltimoNodo, cursorePanna.forward);

            node.Direction = Vector3.up;
            node.Normal = Vector3.up;

            scriptSplineMesh.AddNode(node);
        }

        #region dati

        listaSplineCreate.Add(spline);

        // Each new spline adds 0.1 to the piped total before the tween below runs.
        distanzaPercorsaCursorePannaTotale += 0.1f;

        if (suonoPanna)
        {
            if (!suonoTroppaPanna)
            {
                // Pitch and volume follow riempimentoPannaSaccapoche divided by 0.99 and clamped
                // to 0..1. For example, a value of 0.495 gives a ratio of 0.5, a pitch of Lerp(2,
                // 0.5, 0.5) = 1.25 and a volume of 1 - sqrt(0.5) ≈ 0.29.
                suonoPanna.pitch = Mathf.Lerp(2, 0.5f, Mathf.Clamp01(riempimentoPannaSaccapoche / 0.99f));
                suonoPanna.volume = Mathf.Lerp(0, 1, 1 - Mathf.Pow(Mathf.Clamp01(riempimentoPannaSaccapoche / 0.99f), 0.5f));
            }
            else
            {
                suonoPanna.pitch = 1.11f;
                suonoPanna.volume = 0.175f;
            }
        }

        if (tweenSuonoPanna != null)
            tweenSuonoPanna.Kill();

        // Eases the total toward itself plus deltaPosizioneCursorePanna over 0.2 s.
        tweenSuonoPanna = DOTween.To(() => distanzaPercorsaCursorePannaTotale, x => distanzaPercorsaCursorePannaTotale = x, (distanzaPercorsaCursorePannaTotale + deltaPosizioneCursorePanna), 0.2f);

        // Runs over every stroke, not only the new one. Each node is moved to the spot on its own
        // spline at its distance plus deltaPosizioneCursorePanna, and is then written back into
        // the list.
        for (int i = 0; i < listaSplineCreate.Count; i++)
        {
            var splineCreata = listaSplineCreate[i];

            var splineMesh = splineCreata.spline;
            var splineExtrusion = splineCreata.splineExtrusion;
            var meshRenderer = splineExtrusion.GetComponent<MeshRenderer>();

            for (int a = 0; a < splineMesh.nodes.Count; a++)
            {
                var nodo = splineMesh.nodes[a];

                var posizione = splineMesh.GetPositionAtDistance(nodo.Distance + deltaPosizioneCursorePanna);
                nodo.Position = posizione;

                // The last node of each spline adds its direction and position into the "Couldown"
                // vectors of both cream materials. These are running sums that only
                // DistruggiTutteMeshSpline zeroes, and only on materialePanna.
                if (a == splineMesh.nodes.Count - 1)
                {
                    materialePanna.SetVector("_normaleCouldown", materialePanna.GetVector("_normaleCouldown") + (Vector4)nodo.Direction);
                    materialePanna.SetVector("_posizioneCouldown", materialePanna.GetVector("_posizioneCouldown") + (Vector4)nodo.Position);

                    materialePannaSaccapoche.SetVector("_normaleCouldown", materialePannaSaccapoche.GetVector("_normaleCouldown") + (Vector4)nodo.Direction);
                    materialePannaSaccapoche.SetVector("_posizioneCouldown", materialePannaSaccapoche.GetVector("_posizioneCouldown") + (Vector4)nodo.Position);
                }

                // Only splines with fewer than 100 nodes add their node positions to
                // "_posizioniCouldown".
                if (splineMesh.nodes.Count < 100)
                    materialePanna.SetVector("_posizioniCouldown", materialePanna.GetVector("_posizioniCouldown") + (Vector4)posizione);

                splineMesh.nodes[a] = nodo;
            }
        }

        return spline;
        #endregion
    }

    /// <summary>
    /// Appends a node to the current stroke, creating the stroke first if none exists. It then
    /// updates the node count, applies the cream limit and places the nozzle.
    /// </summary>
    private void AggiungiNodo(Vector3 posizione, Vector3 direzione, Vector3 direzioneNormale)
    {
        if (splineCorrente == null)
            splineCorrente = CreaSpline();

        posizioneUltimoNodo = posizione;

        // The step length between consecutive nodes, which CreaSpline uses for the distance tween
        // and node repositioning.
        deltaPosizioneCursorePanna = Vector3.Distance(posizione, posizioneCursorePannaFramePrecedente);
        posizioneCursorePannaFramePrecedente = posizione;

        SplineMesh.SplineNode nodo = new SplineMesh.SplineNode(posizione, direzione);

        nodo.Normal = direzioneNormale;
        nodo.Roll = 0;

        // The smoother is rebuilt after each node so the new point is included.
        splineCorrente.spline.AddNode(nodo);
        splineCorrente.splineSmoother.Rebuild();

        nodesCreated = 0;

        for (int i = 0; i < listaSplineCreate.Count; i++)
        {
            nodesCreated += listaSplineCreate[i].spline.nodes.Count;
        }

        // When the piped total comes within 0.01 of distanzaMassimaPanna, the limit is handled.
        // Which branch runs depends on whether suonoTroppaPanna is assigned.
        if (distanzaPercorsaCursorePannaTotale >= (distanzaMassimaPanna - 0.01f))
        {
            // With no clip assigned, the piping bag is opened and shown, every stroke is
            // destroyed, and splineCorrente is cleared so the next node starts a new spline.
            if (!suonoTroppaPanna)
            {
                if (saccapoche)
                {
                    materialePanna.SetInt("_saccapocheAperta", 1);

                    transizioneSaccapoche.Scompari(false);

                    saccapoche.gameObject.SetActive(true);
                }

                DistruggiTutteMeshSpline();
                LowMemory();

                suonoPanna.PlayOneShot(suonoTroppaPanna);
                suonoPanna.pitch = 1.11f;
                suonoPanna.volume = 0.175f;

                splineCorrente = null;
            }
            else if (!DOTween.IsTweening("avvisoTroppaPanna"))
            {
                // Hiding and then showing the warning replays its animation.
                avvisoTroppaPanna.Scompari(false);
                avvisoTroppaPanna.Appari();

                suonoPanna.PlayOneShot(suonoTroppaPanna);
            }

            // Shortens the spray particle's SelfDestructor lifetime to 0.25 s, if it has one.
            if (particellaSpruzzoPanna.gameObject.GetComponent<SelfDestructor>())
                particellaSpruzzoPanna.gameObject.GetComponent<SelfDestructor>().lifeTime = 0.25f;
        }
        else
        {
            // Below the limit, pitch and volume are set with the same mapping used in CreaSpline.
            if (suonoPanna)
            {
                if (!suonoTroppaPanna)
                {
                    suonoPanna.pitch = Mathf.Lerp(2, 0.5f, Mathf.Clamp01(riempimentoPannaSaccapoche / 0.99f));
                    suonoPanna.volume = Mathf.Lerp(0, 1, 1 - Mathf.Pow(Mathf.Clamp01(riempimentoPannaSaccapoche / 0.99f), 0.5f));
                }
                else
                {
                    suonoPanna.pitch = 1.11f;
                    suonoPanna.volume = 0.175f;
                }
            }
        }

        // Reprojects the nozzle. It casts from the camera toward the new node on all layers within
        // 250 units and places the nozzle 0.1 above the hit. If the cast misses, it falls back to
        // the node plus 0.1 along the given normal.
        var posizioneCamera = Camera.main.transform.position;
        var direzioneRaycastPannaPosizioneVoluta = (posizione) - posizioneCamera;

        var posizioneRaycast = posizione + direzioneNormale * 0.1f;

        Ray raycastPanna = new Ray(posizioneCamera, direzioneRaycastPannaPosizioneVoluta.normalized);

        if (Physics.Raycast(raycastPanna, out RaycastHit hit, 250))
        {
            posizioneRaycast = hit.point + hit.normal * 0.1f;
        }

        cursorePanna.position = posizioneRaycast;
    }

    /// <summary>
    /// Zeroes the accumulated shader vectors on materialePanna, destroys each stroke's objects,
    /// empties the list and then calls LowMemory. That later call finds the new list empty.
    /// </summary>
    private void DistruggiTutteMeshSpline()
    {
        materialePanna.SetVector("_posizioneCouldown", new Vector4(0, 0, 0, 0));
        materialePanna.SetVector("_normaleCouldown", new Vector4(0, 0, 0, 0));

        materialePanna.SetVector("_posizioniCouldown", new Vector4(0, 0, 0, 0));

        if (listaSplineCreate != null)
        {
            for (int i = 0; i < listaSplineCreate.Count; i++)
            {
                DistruggiMeshSpline(listaSplineCreate[i]);
            }

            listaSplineCreate = new List<SplineContainer>();
        }

        LowMemory();
    }

    /// <summary>
    /// Destroys the spline's children and then its own GameObject. Destroy takes effect only at the
    /// end of the frame.
    /// </summary>
    private void DistruggiMeshSpline(SplineContainer splineContainer)
    {
        for (int i = 0; i < splineContainer.spline.transform.childCount; i++)
        {
            Destroy(splineContainer.spline.transform.GetChild(0).gameObject);
        }

        for (int i = 0; i < splineContainer.spline.transform.childCount; i++)
        {
            Destroy(splineContainer.spline.transform.GetChild(0).gameObject);
        }

        Destroy(splineContainer.spline.gameObject);
    }

    // topping

    private SpawnerOggetti PrendiSpawner()
    {
        // Only the cream tool has a spray spawner. Every other tool gets null.
        if (strumentoCorrente == StrumentoCorrente.Panna)
        {
            return spawnerSpruzzoPanna;
        }

        return null;
    }

    /// <summary>
    /// Maps a topping kind to its picker icon, or null for a value outside the enum.
    /// </summary>
    private Sprite PrendiIconaTopping(TipoTopping topping)
    {
        if (topping == TipoTopping.Cioccolato)
            return iconaToppingCioccolato;
        else if (topping == TipoTopping.Sprinkles)
            return iconaToppingSprinkles;
        else if (topping == TipoTopping.Nocciola)
            return iconaToppingNocciola;

        return null;
    }

    private Sprite PrendiIconaFrutta(TipoFrutta frutta)
    {
        if (fruttaCorrente == TipoFrutta.Ciliegie)
            return iconaFruttaCiliegie;
        else if (fruttaCorrente == TipoFrutta.Fragole)
            return iconaFruttaFragole;
        else if (fruttaCorrente == TipoFrutta.Mirtilli)
            return iconaFruttaMirtilli;

        return null;
    }

    /// <summary>
    /// Returns the particle system for the current topping, or null.
    /// PrendiParticelleToppingMainModule reads .main from that result without a null check.
    /// </summary>
    private ParticleSystem PrendiParticelleTopping()
    {
        if (toppingCorrente == TipoTopping.Cioccolato)
            return particelleToppingCioccolato;
        else if (toppingCorrente == TipoTopping.Sprinkles)
            return particelleToppingSprinkles;
        else if (toppingCorrente == TipoTopping.Nocciola)
            return particelleToppingNocciole;

        return null;
    }

    private ParticleSystem.MainModule PrendiParticelleToppingMainModule()
    {
        return PrendiParticelleTopping().main;
    }

    /// <summary>
    /// Sets the active tool and lights its button in white. It leaves every other button alone, so
    /// callers deselect the others first.
    /// </summary>
    private void SelezionaStrumento(StrumentoCorrente strumento, Image bottone)
    {
        strumentoCorrente = strumento;

        if (bottone)
            bottone.color = Color.white;
    }

    /// <summary>
    /// With a null caller, all six tool buttons are dimmed to 0.25 grey and disabled. In every
    /// case, each open picker other than the caller is closed, so a picker can toggle itself
    /// without being closed here first.
    /// </summary>
    private void DeselezionaTutti(SelettoreElementi chiamante)
    {
        if (chiamante == null)
        {
            if (bottonePanna)
            {
                bottonePanna.color = new Color(0.25f, 0.25f, 0.25f);
                bottonePanna.enabled = false;
            }

            if (bottoneTopping)
            {
                bottoneTopping.color = new Color(0.25f, 0.25f, 0.25f);
                bottoneTopping.enabled = false;
            }

            if (bottoneFrutta)
            {
                bottoneFrutta.color = new Color(0.25f, 0.25f, 0.25f);
                bottoneFrutta.enabled = false;
            }

            if (bottoneColoreTorta)
            {
                bottoneColoreTorta.color = new Color(0.25f, 0.25f, 0.25f);
                bottoneColoreTorta.enabled = false;
            }

            if (bottoneShiny)
            {
                bottoneShiny.color = new Color(0.25f, 0.25f, 0.25f);
                bottoneShiny.enabled = false;
            }

            if (bottoneGomma)
            {
                bottoneGomma.color = new Color(0.25f, 0.25f, 0.25f);
                bottoneGomma.enabled = false;
            }
        }

        // The null checks leave unassigned pickers alone.
        if (chiamante != selettoreColoriPanna)
        {
            if (selettoreColoriPanna && selettoreColoriPanna.isAperto)
                selettoreColoriPanna.Toggle();
        }

        if (chiamante != selettoreColoriTorta)
        {
            if (selettoreColoriTorta && selettoreColoriTorta.isAperto)
                selettoreColoriTorta.Toggle();
        }

        if (chiamante != selettoreTopping)
        {
            if (selettoreTopping && selettoreTopping.isAperto)
                selettoreTopping.Toggle();
        }

        if (chiamante != selettoreFrutta)
        {
            if (selettoreFrutta && selettoreFrutta.isAperto)
                selettoreFrutta.Toggle();
        }
    }

    // eventi bottoni

    public void BottonePannaPremuto()
    {
        // Selects the cream tool, closes the other pickers and toggles the cream colour picker.
        print("premuto");

        DeselezionaTutti(selettoreColoriPanna);
        SelezionaStrumento(StrumentoCorrente.Panna, bottonePanna);

        if (selettoreColoriPanna)
        {
            if (selettoreColoriPanna.isAperto)
                selettoreColoriPanna.Toggle();
            else
                selettoreColoriPanna.Toggle();
        }
    }

    /// <summary>
    /// Changes the cream colour on materialePanna and on the picker's coloured button, and sets
    /// colorePannaCorrente for strokes created afterwards.
    /// </summary>
    public void SelezionaColorePanna(int colore)
    {
        colorePannaCorrente = colore;
        materialePanna.SetColor("_Color", colori[colore]);

        selettoreColoriPanna.bottoneColorato.color = colori[colore];

        if (suonoCambioColore)
        {
            suonoTopping.PlayOneShot(suonoCambioColore);
        }
    }

    /// <summary>
    /// Selects the cake colour tool and toggles its picker, after closing the other pickers.
    /// </summary>
    public void BottoneColoreTortaPremuto()
    {
        DeselezionaTutti(selettoreColoriTorta);
        SelezionaStrumento(StrumentoCorrente.ColoreTorta, bottoneColoreTorta);

        if (selettoreColoriTorta)
        {
            if (selettoreColoriTorta.isAperto)
                selettoreColoriTorta.Toggle();
            else
                selettoreColoriTorta.Toggle();
        }
    }

    /// <summary>
    /// Passing particelle as false skips the particle burst and plays the change sound at 0.3
    /// volume instead of full volume.
    /// </summary>
    public void SelezionaColoreTorta(int colore, bool particelle = true)
    {
        // Choosing the current colour again changes nothing and plays no sound.
        if (coloreTortaCorrente != colore)
        {
            coloreTortaCorrente = colore;
            materialeTorta.SetColor("_Color", colori[colore]);

            if (particelle)
            {
                particelleColoreTorta.Clear();
                particelleColoreTorta.Play();
            }

            selettoreColoriTorta.bottoneColorato.color = colori[colore];

            if (suonoCambioColore)
            {
                if (particelle)
                    suonoTopping.PlayOneShot(suonoCambioColore);
                else
                    suonoTopping.PlayOneShot(suonoCambioColore, 0.3f);
            }
        }
    }

    /// <summary>
    /// Selects the topping tool and toggles its picker, after closing the other pickers.
    /// </summary>
    public void BottoneSelezionaToppingPremuto()
    {
        DeselezionaTutti(selettoreTopping);
        SelezionaStrumento(StrumentoCorrente.Topping, bottoneTopping);

        if (selettoreTopping)
        {
            if (selettoreTopping.isAperto)
                selettoreTopping.Toggle();
            else
                selettoreTopping.Toggle();
        }
    }

    /// <summary>
    /// Sets the topping kind without changing the tool. The static AttivaTutti flag it clears is
    /// set again by the next OnPress.
    /// </summary>
    public void BottoneToppingPremuto(TipoTopping topping)
    {
        toppingCorrente = topping;

        SelettoreElementi.AttivaTutti = false;

        if (selettoreTopping)
            selettoreTopping.bottoneColorato.color = Color.white;
    }

    public void BottoneToppingCioccolatoPremuto()
    {
        BottoneToppingPremuto(TipoTopping.Cioccolato);
    }

    public void BottoneToppingSprinklesPremuto()
    {
        BottoneToppingPremuto(TipoTopping.Sprinkles);
    }

    public void BottoneToppingNocciolePremuto()
    {
        BottoneToppingPremuto(TipoTopping.Nocciola);
    }

    /// <summary>
    /// Selects the fruit tool and toggles its picker, after closing the other pickers.
    /// </summary>
    public void BottoneSelezionaFruttaPremuto()
    {
        DeselezionaTutti(selettoreFrutta);
        SelezionaStrumento(StrumentoCorrente.Frutta, bottoneFrutta);

        if (selettoreFrutta)
        {
            if (selettoreFrutta.isAperto)
                selettoreFrutta.Toggle();
            else
                selettoreFrutta.Toggle();
        }
    }

    /// <summary>
    /// Sets the fruit kind used by the next spawns, without changing the tool.
    /// </summary>
    public void BottoneFruttaPremuto(TipoFrutta frutta)
    {
        fruttaCorrente = frutta;

        SelettoreElementi.AttivaTutti = false;

        if (selettoreFrutta)
            selettoreFrutta.bottoneColorato.color = Color.white;
    }

    public void BottoneFruttaCiliegiePremuto()
    {
        BottoneFruttaPremuto(TipoFrutta.Ciliegie);
    }

    public void BottoneFruttaFragolePremuto()
    {
        BottoneFruttaPremuto(TipoFrutta.Fragole);
    }

    public void BottoneFruttaMirtilliPremuto()
    {
        BottoneFruttaPremuto(TipoFrutta.Mirtilli);
    }

    /// <summary>
    /// Toggles between the glossy and matte glaze, playing the change sound at 0.7 volume first.
    /// </summary>
    public void BottoneShinyPremuto()
    {
        if (suonoCambioColore)
        {
            suonoTopping.PlayOneShot(suonoCambioColore, 0.7f);
        }

        SetShiny(!isShiny);
    }

    /// <summary>
    /// Deselects all tools, re-enables the glaze button and writes the matcap texture and lighting
    /// floats to the shared cake material. Glossy uses 0.18, 0.5 and 0.65, and matte uses 0 for all
    /// three. The particelle flag affects only the matte branch, because glossy always plays the
    /// burst.
    /// </summary>
    private void SetShiny(bool valore, bool particelle = true)
    {
        DeselezionaTutti(null);
        bottoneShiny.enabled = true;

        isShiny = valore;

        if (isShiny)
        {
            if (suonoShiny)
            {
                suonoTopping.PlayOneShot(suonoShiny, 0.7f);
            }

            particelleShiny.Clear();
            particelleShiny.Play();

            materialeTorta.SetTexture("_Matcap", matcapShiny);
            materialeTorta.SetFloat("_LightSmooth", 0.18f);
            materialeTorta.SetFloat("_MatcapBlend", 0.5f);
            materialeTorta.SetFloat("_LightIntensity", 0.65f);

            bottoneShiny.color = coloreBottoneShiny;
            bottoneShiny.sprite = null;
        }
        else
        {
            if (suonoOpaco)
            {
                suonoTopping.PlayOneShot(suonoOpaco, 0.7f);
            }

            if (particelle)
            {
                particelleShiny.Clear();
                particelleShiny.Play();
            }

            materialeTorta.SetTexture("_Matcap", matcapOpaca);
            materialeTorta.SetFloat("_LightSmooth", 0);
            materialeTorta.SetFloat("_MatcapBlend", 0);
            materialeTorta.SetFloat("_LightIntensity", 0);

            bottoneShiny.color = coloreBottoneOpaco;
            bottoneShiny.sprite = null;
        }
    }

    /// <summary>
    /// Selects the eraser. The button is lit white, but it stays disabled from DeselezionaTutti
    /// until the eraser branch of OnKeep re-enables it.
    /// </summary>
    public void BottoneGommaPremuto()
    {
        SelettoreElementi.AttivaTutti = false;

        DeselezionaTutti(null);

        if (bottoneGomma)
        {
            bottoneGomma.color = Color.white;
        }

        SelezionaStrumento(StrumentoCorrente.Gomma, bottoneGomma);
    }

    /// <summary>
    /// Only stores the value in velocitaSvuotamento.
    /// </summary>
    public void ImpostaVelocitaSvuotamento(float velocita)
    {
        velocitaSvuotamento = velocita;
    }

    private void OnDrawGizmosSelected()
    {
    }

    private void OnDestroy()
    {
        // Tweens still writing to this controller stop with it.
        tweenSuonoPanna?.Kill();
        DOTween.Kill(this);
    }
}
