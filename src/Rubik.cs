/*
 * Runs a touch-driven 3x3 puzzle cube: a press stores the touched sticker, and a long enough swipe
 * or release turns the layer picked by that sticker's wall and the swipe's sign. Ruota moves the
 * layer's stickers under a pivot, turns it a quarter and sets isRotating. The next Update calls
 * RotazioneConclusa, which snaps cubies to the grid, refreshes sticker flags and then either runs
 * the next shuffle turn or checks for a win. Start launches the shuffle, which chains Mescola,
 * Ruota, Update and RotazioneConclusa until mosseMescola reaches zero, with isMixing keeping the
 * win check off meanwhile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Rubik : MonoBehaviour
{

    [Header("CONTROLLI INTERNI - NON TOCCARE")]
    public float sogliaDifferenzaSwipe;

    [ButtonInspector]
    public bool bottone_PrendiFacceInspector;
    /// <summary>
    /// Start sets this to 2, so any inspector value is replaced.
    /// </summary>
    public float velocitaRotazioneAggregato;
    /// <summary>
    /// Shuffle turns still to make; Mescola takes one off before each turn.
    /// </summary>
    public int mosseMescola;
    /// <summary>
    /// Cubies that SnappaCubetti reparents and rounds after every turn; a null entry only logs an
    /// error.
    /// </summary>
    public CubettoRubik[] cubetti;
    public Transform containerCubo;
    public Transform[] cubettiTrans;
    /// <summary>
    /// Needs at least six entries, as Start reads indices 0 to 5.
    /// </summary>
    public Transform[] perniRotazione;
    public LayerMask layerMinifacce, layerCubetti;
    public AudioClip[] suoni;
    public AudioClip suonoVittoria;
    public MinifacciaRubik[] minifacceGialle, minifacceArancioni, minifacceRosse, minifacceBianche, minifacceVerdi, minifacceBlu;
    /// <summary>
    /// Built in Start as 9 rows by 6 columns: the row is the sticker index within a colour, and the
    /// column is the colour in the order yellow, orange, red, white, green, blue. CheckCompletato
    /// and SnappaCubetti use the same 0-5 order.
    /// </summary>
    public MinifacciaRubik[,] minifacce;
    /// <summary>
    /// Set on press and cleared on release; OnRelase reads it, so a turn needs a sticker selected.
    /// </summary>
    public MinifacciaRubik minifacciaSelezionata;
    public Direzione facciaSelezionata;
    /// <summary>
    /// Entry i must be the wall whose indiceInMuro is i, since OnRelase indexes it directly with
    /// that value.
    /// </summary>
    public FacciaRubik[] facceCubo;

    public Camera telecamera;

    Collider[] cubettiCoinvolti;
    /// <summary>
    /// Set by Ruota and cleared by the next Update, so it stays true only until the following
    /// frame.
    /// </summary>
    bool isRotating;
    Transform[] perniRotazioneZ;
    Transform[] perniRotazioneX;
    Transform[] perniRotazioneY;
    /// <summary>
    /// True while shuffle turns run; RotazioneConclusa skips the win check for them and clears the
    /// flag after the last one.
    /// </summary>
    public bool isMixing;

    void Start()
    {
        velocitaRotazioneAggregato = 2;

        // Each colour array needs at least nine entries, or building the table throws.
        minifacce = new MinifacciaRubik[9, 6] { {minifacceGialle[0], minifacceArancioni[0], minifacceRosse[0] ,minifacceBianche[0], minifacceVerdi[0], minifacceBlu[0] },
            {minifacceGialle[1], minifacceArancioni[1], minifacceRosse[1] ,minifacceBianche[1], minifacceVerdi[1], minifacceBlu[1] },
            { minifacceGialle[2], minifacceArancioni[2], minifacceRosse[2] ,minifacceBianche[2], minifacceVerdi[2], minifacceBlu[2] },
            { minifacceGialle[3], minifacceArancioni[3], minifacceRosse[3] ,minifacceBianche[3], minifacceVerdi[3], minifacceBlu[3] },
            { minifacceGialle[4], minifacceArancioni[4], minifacceRosse[4] ,minifacceBianche[4], minifacceVerdi[4], minifacceBlu[4] },
            { minifacceGialle[5], minifacceArancioni[5], minifacceRosse[5] ,minifacceBianche[5], minifacceVerdi[5], minifacceBlu[5] },
            { minifacceGialle[6], minifacceArancioni[6], minifacceRosse[6] ,minifacceBianche[6], minifacceVerdi[6], minifacceBlu[6] },
            { minifacceGialle[7], minifacceArancioni[7], minifacceRosse[7] ,minifacceBianche[7], minifacceVerdi[7], minifacceBlu[7] },
            { minifacceGialle[8], minifacceArancioni[8], minifacceRosse[8] ,minifacceBianche[8], minifacceVerdi[8], minifacceBlu[8] },};

        // perniRotazione holds the outer layers' pivots, two for each axis: x, then y, then z.
        perniRotazioneX = new[] { perniRotazione[0], perniRotazione[1] };
        perniRotazioneY = new[] { perniRotazione[2], perniRotazione[3] };
        perniRotazioneZ = new[] { perniRotazione[4], perniRotazione[5] };

        // The cube starts shuffled by mosseMescola turns.
        if (mosseMescola > 0)
        {
            // isMixing is set before the first turn so that turn's conclusion chains into the next
            // shuffle turn instead of a win check.
            isMixing = true;
            StartCoroutine(Mescola());
        }
    }

    public void PrendiFacceInspector()
    {
        // Fills the array from child components in hierarchy order, and that order becomes the 0-5
        // index order the other methods rely on.
        facceCubo = GetComponentsInChildren<FacciaRubik>();
    }

    /// <summary>
    /// True only when entries 0 to 5 carry yellow, orange, red, white, green and blue in that
    /// order; the first mismatch returns false, and fewer than six entries throw.
    /// </summary>
    public bool CheckCompletato()
    {
        if (facceCubo[0].colore == ColoreRubik.Giallo)
        {
            if (facceCubo[1].colore == ColoreRubik.Arancione)
            {
                if (facceCubo[2].colore == ColoreRubik.Rosso)
                {
                    if (facceCubo[3].colore == ColoreRubik.Bianco)
                    {
                        if (facceCubo[4].colore == ColoreRubik.Verde)
                        {
                            if (facceCubo[5].colore == ColoreRubik.Blu)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void OnPressMinifaccia(MinifacciaRubik minifaccia)
    {
        minifacciaSelezionata = minifaccia;
    }

    public void OnReleaseMinifaccia(MinifacciaRubik minifaccia)
    {
        minifacciaSelezionata = null;
    }

    /// <summary>
    /// A swipe on a sticker turns its layer, as a release does; one turn a frame at most.
    /// </summary>
    public void OnSwipeMinifaccia(Tocco tocco)
    {
        OnRelase(tocco);
    }

    public void OnExitNuovo(Tocco tocco)
    {
    }

    /// <summary>
    /// A turn is made at once: the frame after it, it is concluded.
    /// </summary>
    void Update()
    {
        if (isRotating)
        {
            isRotating = false;
            RotazioneConclusa();
        }
    }

    public void OnRelase(Tocco tocco)
    {
        int i = 0;
        // isRotating cannot change inside this loop, since nothing in it yields or turns. It
        // either logs once and breaks at once, or logs the error ten times; it never waits for a
        // turn to end.
        while (i < 10)
        {
            if (isRotating == true)
                Debug.LogError("Non posso rotazione " + i.ToString());
            else
            {
                Debug.Log("Posso rotazione " + i.ToString());
                break;
            }

            i++;
        }
        // While a turn is pending, the release is dropped, not queued.
        if (!isRotating)
        {
            Vector3 direzione = (Vector3)tocco.direzioneDaInizioTocco;
            // Example: with sogliaDifferenzaSwipe at 0.1 the swipe must be longer than 0.325; a
            // shorter one turns nothing.
            if (direzione.magnitude > sogliaDifferenzaSwipe * 3.25f)
            {
                // The wall the sticker is on now picks the face whose direction chooses the layer.
                minifacciaSelezionata.CheckIsCorrect();
                int indiceFacciaCubo = minifacciaSelezionata.indiceInMuro;
                facciaSelezionata = facceCubo[indiceFacciaCubo].direzione;

                // Each wall picks an axis and the swipe component that sets the sense: Up and Down
                // use x on the y pivots, Front and Back use y on the z pivots, and Right and Left
                // use z on the x pivots. The two walls of an axis give opposite senses for the
                // same sign, e.g. x > 0 turns Down clockwise but Up anticlockwise.
                if (facciaSelezionata == Direzione.Down)
                {
                    if (direzione.x > 0)
                        Ruota(perniRotazioneY[0], containerCubo.up, SensoRotazione.Orario);
                    else
                        Ruota(perniRotazioneY[0], containerCubo.up, SensoRotazione.Antiorario);
                    Debug.Log("SOTTO ");
                }
                else if (facciaSelezionata == Direzione.Up)
                {
                    if (direzione.x > 0)
                        Ruota(perniRotazioneY[1], containerCubo.up, SensoRotazione.Antiorario);
                    else
                        Ruota(perniRotazioneY[1], containerCubo.up, SensoRotazione.Orario);

                    Debug.Log("SOPRA ");
                }
                else if (facciaSelezionata == Direzione.Front)
                {
                    if (direzione.y > 0)
                        Ruota(perniRotazioneZ[1], containerCubo.forward, SensoRotazione.Orario);
                    else
                        Ruota(perniRotazioneZ[1], containerCubo.forward, SensoRotazione.Antiorario);
                    Debug.Log("DAVANTI ");

                }
                else if (facciaSelezionata == Direzione.Back)
                {
                    if (direzione.y > 0)
                        Ruota(perniRotazioneZ[0], containerCubo.forward, SensoRotazione.Antiorario);
                    else
                        Ruota(perniRotazioneZ[0], containerCubo.forward, SensoRotazione.Orario);
                    Debug.Log("DIETRO ");

                }
                else if (facciaSelezionata == Direzione.Right)
                {
                    if (direzione.z > 0)
                        Ruota(perniRotazioneX[0], containerCubo.right, SensoRotazione.Orario);
                    else
                        Ruota(perniRotazioneX[0], containerCubo.right, SensoRotazione.Antiorario);
                    Debug.Log("DESTRA ");

                }
                else if (facciaSelezionata == Direzione.Left)
                {
                    if (direzione.z > 0)
                        Ruota(perniRotazioneX[1], containerCubo.right, SensoRotazione.Antiorario);
                    else
                        Ruota(perniRotazioneX[1], containerCubo.right, SensoRotazione.Orario);
                    Debug.Log("SINISTRA ");

                }
            }
        }
    }

    public void Ruota(Transform perno, Vector3 asseRotazione, SensoRotazione sensoRotazione = SensoRotazione.Orario)
    {
        transform.SetParent(null);

        // Only the pivot's layer turns: the stickers within three quarters of a cubie of it along
        // the axis, with one unit between cubies in the container, as SnappaCubetti snaps them.
        Vector3 asse = containerCubo.InverseTransformDirection(asseRotazione);
        // livello is the pivot's coordinate along the axis in container space. With the pivot at
        // 1, a sticker at 1 is taken (gap 0) and one at 0 is left (gap 1, not under 0.75).
        float livello = Vector3.Dot(containerCubo.InverseTransformPoint(perno.position), asse);
        foreach (MinifacciaRubik minifaccia in GetComponentsInChildren<MinifacciaRubik>())
        {
            if (Mathf.Abs(Vector3.Dot(containerCubo.InverseTransformPoint(minifaccia.transform.position), asse) - livello) < 0.75f)
                minifaccia.transform.parent = perno;
        }

        // A quarter turn, clockwise or back.
        perno.Rotate(asseRotazione, sensoRotazione == SensoRotazione.Orario ? 90 : -90);
        // The turn itself is instant; Update sees this flag on the next frame and concludes the
        // turn there.
        isRotating = true;
    }

    public void RotazioneConclusa()
    {
        // Snapping first refreshes every sticker's isCorrect, which the checks below read.
        SnappaCubetti();
        // Example with mosseMescola at 3: Mescola counts it down to 2, 1 and 0 over three turns.
        // The conclusion after the third finds 0 and clears isMixing, so exactly three turns are
        // made.
        if (isMixing)
        {
            if (mosseMescola > 0)
                StartCoroutine(Mescola());
            else
                isMixing = false;
        }
        else
        {
            // Update has already cleared isRotating before calling this, so these early returns
            // leave it false. The cube counts as solved only when all 54 stickers report
            // isCorrect.
            for (int i = 0; i < 9; i++)
            {
                if (!minifacceGialle[i].isCorrect)
                    return;
            }
            for (int i = 0; i < 9; i++)
            {
                if (!minifacceArancioni[i].isCorrect)
                    return;
            }
            for (int i = 0; i < 9; i++)
            {
                if (!minifacceRosse[i].isCorrect)
                    return;
            }
            for (int i = 0; i < 9; i++)
            {
                if (!minifacceBianche[i].isCorrect)
                    return;
            }
            for (int i = 0; i < 9; i++)
            {
                if (!minifacceVerdi[i].isCorrect)
                    return;
            }
            for (int i = 0; i < 9; i++)
            {
                if (!minifacceBlu[i].isCorrect)
                    return;
            }

            AudioManager.Instance.Play(suonoVittoria);

            // The win panel shows only once Rubik_Control's contatoreRubik is 3 or more; the sound
            // plays either way.
            if (Rubik_Control.current.contatoreRubik >= 3)
                UiManager.Instance.canvasWinRubik.SetActive(true);
        }

        isRotating = false;
    }

    public IEnumerator Mescola(float secondiAttesa = 0.1f)
    {
        // The pause comes first, so each shuffle turn starts secondiAttesa after the previous one
        // concluded.
        yield return new WaitForSeconds(secondiAttesa);

        mosseMescola--;

        // Random.Range with ints excludes the upper bound, so the outer pick is 0 or 1 and the
        // inner one 0 to 3, and no default branch runs. Both groups list the same four turns in a
        // different order, so each comes up one time in four; x-axis layers are never shuffled.
        switch (UnityEngine.Random.Range(0, 2))
        {
            case 0:
                {
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            Ruota(perniRotazioneZ[0], containerCubo.forward, SensoRotazione.Antiorario);
                            break;
                        case 1:
                            Ruota(perniRotazioneZ[1], containerCubo.forward, SensoRotazione.Orario);
                            break;
                        case 2:
                            Ruota(perniRotazioneY[0], containerCubo.up, SensoRotazione.Antiorario);
                            break;
                        case 3:
                            Ruota(perniRotazioneY[1], containerCubo.up, SensoRotazione.Orario);
                            break;
                        default:
                            break;
                    }
                    break;
                }
            case 1:
                {
                    switch (UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            Ruota(perniRotazioneZ[1], containerCubo.forward, SensoRotazione.Orario);
                            break;
                        case 1:
                            Ruota(perniRotazioneZ[0], containerCubo.forward, SensoRotazione.Antiorario);
                            break;
                        case 2:
                            Ruota(perniRotazioneY[1], containerCubo.up, SensoRotazione.Orario);
                            break;
                        case 3:
                            Ruota(perniRotazioneY[0], containerCubo.up, SensoRotazione.Antiorario);
                            break;
                        default:
                            break;
                    }
                    break;
                }
            default:
                break;
        }
    }

    public void SnappaCubetti()
    {
        foreach (CubettoRubik cubetto in cubetti)
        {
            if (cubetto != null)
            {
                cubetto.transform.SetParent(containerCubo);
                // Rounding removes the drift of quarter turns, e.g. a local position of (0.9999,
                // -1.0002, 0) becomes (1, -1, 0). This keeps cubies one unit apart, as the layer
                // test in Ruota needs.
                cubetto.transform.localPosition = new Vector3(Mathf.RoundToInt(cubetto.transform.localPosition.x), Mathf.RoundToInt(cubetto.transform.localPosition.y), Mathf.RoundToInt(cubetto.transform.localPosition.z));
                // World Euler angles are rounded to whole degrees, e.g. 89.9996 becomes 90.
                cubetto.transform.rotation = Quaternion.Euler(Mathf.RoundToInt(cubetto.transform.rotation.eulerAngles.x), Mathf.RoundToInt(cubetto.transform.rotation.eulerAngles.y), Mathf.RoundToInt(cubetto.transform.rotation.eulerAngles.z));
            }
            else
            {
                Debug.LogError("CUBETTI MANCANTE");
            }
        }

        containerCubo.localPosition = new Vector3(Mathf.RoundToInt(containerCubo.localPosition.x), Mathf.RoundToInt(containerCubo.localPosition.y), Mathf.RoundToInt(containerCubo.localPosition.z));

        // completo stays true only if every sticker's colour sits on the wall with the matching
        // index; then Cubo_Control.current.PrendiCubo is called. This test runs after every turn,
        // shuffle turns included.
        bool completo = true;
        // Every sticker's isCorrect is refreshed, so the win check reads no stale flag. The colour-to-wall
        // index follows the same 0-5 order as above.
        foreach (MinifacciaRubik minifaccia in transform.GetComponentsInChildren<MinifacciaRubik>())
        {
            minifaccia.CheckIsCorrect();

            switch (minifaccia.colore)
            {
                case ColoreRubik.Giallo:
                    if (minifaccia.indiceInMuro != 0)
                        completo = false;
                    break;
                case ColoreRubik.Arancione:
                    if (minifaccia.indiceInMuro != 1)
                        completo = false;
                    break;
                case ColoreRubik.Rosso:
                    if (minifaccia.indiceInMuro != 2)
                        completo = false;
                    break;
                case ColoreRubik.Bianco:
                    if (minifaccia.indiceInMuro != 3)
                        completo = false;
                    break;
                case ColoreRubik.Verde:
                    if (minifaccia.indiceInMuro != 4)
                        completo = false;
                    break;
                case ColoreRubik.Blu:
                    if (minifaccia.indiceInMuro != 5)
                        completo = false;
                    break;
                default:
                    break;
            }
        }

        if (completo)
        {
            Cubo_Control.current.PrendiCubo();
        }
    }
}
