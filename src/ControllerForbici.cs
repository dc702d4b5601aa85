/*
 * Runs a hair-cutting interaction in which a finger object moves the scissors and an openness
 * value animates between open and closed. The first touch calls OnPress: the finger snaps to its
 * parent origin, every strand runs its distance check, and a DOTween move carries the finger to
 * the scissors while openness closes. OnRelease raises the finger, casts a 2D ray to the left to
 * find the nearest uncut strand, and moves the finger there while openness reopens. All tweens
 * share this object's instance ID as their id, so one Kill call stops every running move and
 * openness tween together. The capelli array must be filled, either by Start or by the inspector
 * button, before any of the loops over it run.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ControllerForbici : MonoBehaviour
{
    /// <summary>
    /// Openness runs from 0 (closed) to 1 (open). Start sets it to 1, a press tweens it to 0 and a
    /// release tweens it back to 1.
    /// </summary>
    [Range(0, 1)]
    public float aperturaForbici;

    public float velocitaChiusura;
    public float velocitaApertura;

    public float velocitaMovimento;

    public float incrementoMovimento;

    public float velocitaLerpDito;

    public AnimationCurve curvaChiusura;
    public AnimationCurve curvaApertura;

    [Header("Capelli")]
    public Transform contenitoreCapelli;
    public GameObject dito;

    public DynamicBoneCollider ditoCollider;

    public Capello[] capelli;

    public Transform forbici;
    public Transform forbiceSu;
    public Transform forbiceGiu;

    public GameObject colliderForbice;

    public AudioClip[] suoniForbiciAperte;
    public AudioClip[] suoniForbiciChiuse;

    [Space(20)]
    public Transform rotazioneForbiceSuChiusa;
    public Transform rotazioneForbiceSuAperta;
    public Transform rotazioneForbiceGiuChiusa;
    public Transform rotazioneForbiceGiuAperta;

    /// <summary>
    /// Holds the current finger move so that OnRelease can stop a press move that is still running
    /// before it starts the move to the next strand.
    /// </summary>
    DG.Tweening.Tween tweenMovimento;
    int caselleDaAvanzare;
    public bool canTap = false;
    /// <summary>
    /// Pairs presses with releases. OnPress continues only while this is false and OnRelease only
    /// while it is true, so OnKeepDito can call OnPress every frame and still start just one cut.
    /// </summary>
    bool premuto;
    [SerializeField][ButtonInspector(nameof(PrendiCapelli))] private bool inspector_bottone_34;
    [SerializeField][ButtonInspector(nameof(ResettaChioma))] private bool inspector_bottone_42;
    /// <summary>
    /// Also bound to an inspector button. With no container set, the existing capelli array is left
    /// unchanged.
    /// </summary>
    private void PrendiCapelli()
    {
        if (contenitoreCapelli == null)
            return;

        capelli = contenitoreCapelli.GetComponentsInChildren<Capello>();    
    }
    public void SetCanTap(bool valore)
    {
        canTap = valore;
    }
    IEnumerator Start()
    {
        aperturaForbici = 1;
        PrendiCapelli();

        colliderForbice.SetActive(true);
        SetDynamicBoneUpdateRate(120);
        SetDynamicBoneDistanceRate(0.05f);

        // Snapping the scissors onto the finger waits until the end of the first frame.
        yield return new WaitForEndOfFrame();

        forbici.position = dito.transform.position;
    }

    public void ResettaChioma()
    {
        foreach (Capello capello in capelli)
        {
            capello.Resetta();
        }
    }

    public void OnPressDito(Tocco tocco)
    {
        // Only the touch with id 0 drives the scissors; any other finger is ignored.
        if(tocco.idTocco == 0)
        {
            OnPress();
        }
    }

    public void OnKeepDito(Tocco tocco)
    {
        if (tocco.idTocco == 0)
        {
            OnPress();
        }
    }

    public void OnReleaseDito(Tocco tocco)
    {
        if (tocco.idTocco == 0)
        {
            OnRelease();
        }
    }

    public void OnPress()
    {
        if (!canTap)
            return;

        if (premuto)
            return;

        premuto = true;

        dito.transform.localPosition = new Vector3(0,0,0);

        Time.timeScale = 1;

        foreach (Capello capello in capelli)
        {
            capello.ControllaDistanza();
        }

        // Clears any release move or reopening tween still running, so it cannot fight the closing
        // tween.
        DOTween.Kill(gameObject.GetInstanceID());

        tweenMovimento = dito.transform.DOMove(forbici.position, velocitaMovimento).SetId(gameObject.GetInstanceID()).SetEase(Ease.Linear).OnStart(new TweenCallback(delegate ()
        {
            AudioManager.Instance.Play(suoniForbiciChiuse);

            // Because it is created in OnStart, closing begins only when the move begins. It lasts
            // velocitaChiusura seconds, shaped by curvaChiusura.
            DOTween.To(() => aperturaForbici, (val) => aperturaForbici = val, 0, velocitaChiusura).SetId(gameObject.GetInstanceID()).SetEase(curvaChiusura);

            colliderForbice.SetActive(true);

        })).OnUpdate(new TweenCallback(delegate ()
        {
            ditoCollider.enabled = false;

            if(forbici.transform.position.x < dito.transform.position.x && caselleDaAvanzare >= 0)
            {
                caselleDaAvanzare--;
            }
        })).OnComplete(new TweenCallback(delegate () {
            Camera.main.DOColor(new Color(0.3f, 0.3f, 0.3f), 0.2f);
            // Stops the other tweens with this id, including the closing tween if it outlasts the
            // move.
            DOTween.Kill(gameObject.GetInstanceID());
            AudioManager.Instance.Play(suoniForbiciAperte);
        }));
    }

    public void OnRelease()
    {
        if (!canTap)
            return;

        if (!premuto)
            return;

        // Raises the finger to a local height of 9.5 before looking for the next strand.
        dito.transform.localPosition = new Vector3(0, 9.5f, 0);

        premuto = false;

        tweenMovimento.Kill();

        Transform transformTagliato = TrovaPrimoCapelloNonTagliato();

        // If no uncut strand is hit, the finger stays at its raised position and no move is
        // started.
        if(transformTagliato == null)
        {
            return;
        }

        tweenMovimento = dito.transform.DOMove(transformTagliato.position, velocitaMovimento).SetId(gameObject.GetInstanceID()).OnStart(delegate ()
        {
            AudioManager.Instance.Play(suoniForbiciAperte);
            // Reopens over a fixed 0.2 seconds; velocitaApertura is not used here.
            DOTween.To(() => aperturaForbici, (val) => aperturaForbici = val, 1, 0.2f).SetId(gameObject.GetInstanceID());
            colliderForbice.SetActive(false);
        });
    }

    public Transform TrovaPrimoCapelloNonTagliato()
    {
        //Raycast for visual debugging
        Debug.DrawRay(forbici.transform.position, Vector3.left * 1000f, Color.red);

        // RaycastAll has no length limit here and returns hits ordered by distance. After the
        // filter, the nearest remaining hit decides the result: a Capello tag returns its
        // transform, and anything else, such as "blocco", returns null. A blocker nearer than
        // every uncut strand therefore stops the search.
        RaycastHit2D[] hit = Physics2D.RaycastAll(forbici.transform.position, Vector3.left);
        // Strands already cut are passed over.
        hit = System.Array.FindAll(hit, h => h.collider.GetComponent<Capello>() == null || !h.collider.GetComponent<Capello>().tagliato);

        for (int i = 0; i < hit.Length; i++)
        {
            Debug.Log(hit[i].collider.name, hit[i].collider);
        }

        if (hit.Length > 0)
        {
            if (hit[0].collider.CompareTag("Capello"))
            {
                return hit[0].transform;

            }
            else if (hit[0].collider.CompareTag("blocco"))
            {
                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// Raises the counter that the press move's OnUpdate lowers.
    /// </summary>
    public void Avanza()
    {
        caselleDaAvanzare++;
    }


    public void SetDynamicBoneUpdateRate(float updateRate)
    {
        foreach (Capello capello in capelli)
        {
            capello.dynamicBone.m_UpdateRate = updateRate;
        }
    }

    public void SetDynamicBoneDistanceRate(float distanceRate)
    {
        foreach (Capello capello in capelli)
        {
            capello.dynamicBone.m_UpdateRate = distanceRate;
        }
    }
}
