/*
 * Lays out a batch of Christmas cookies. Each Box is an area where a random landing spot and a Y
 * rotation are rolled. ControllerBiscottiNatale clones one cookie per area, resets the slot with
 * the same index, and animates the cookies out to their spots. Start waits for the splash loader,
 * records the areas and the container, then runs the first bake from the oven, which builds the
 * cookies through CreaSchema. Later bakes from the table reuse the cookies already made and their
 * last rolled spots. canTap and isSfornando block input and a second bake while a bake runs;
 * closing the lid and the half-slot check raise GameManager flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An axis-aligned area centred on posizione with full size dimensione; width and height read the X
/// and Z sizes, so the area is measured on the ground plane.
/// </summary>
[System.Serializable]
public class Box{
	public Vector3 posizione;
	public Vector3 dimensione;
    public Color debugColor;
    /// <summary> Whether a touch is holding the box's area down (the nail paint's sound box) </summary>
    public bool isPremuto;
    /// <summary> The snow blower's area: unchanged since the last level (uguale) and its snow already reset (resettata) </summary>
    public bool uguale, resettata;
    public float width => dimensione.x;
    public float height => dimensione.z;
    private Vector3 posizioneRandom;
    private Quaternion rotazioneRandom;

    public Vector3 PosizioneRandom { get => posizioneRandom; private set => posizioneRandom = value; }
    public Quaternion RotazioneRandom { get => rotazioneRandom; private set => rotazioneRandom = value; }

    [Header("Scatola ingredienti")]
    /// <summary>
    /// The ingredients in the box; the first one is picked up first.
    /// </summary>
    public IngredienteAlchemy[] ingredienti;
    /// <summary>
    /// Set while the box follows the touch.
    /// </summary>
    public bool isFollowed;
    public bool isAperta;

    /// <summary>
    /// Opens the box if closed, closes it if open.
    /// </summary>
    public void OpenCloseComeOggetto()
    {
        isAperta = !isAperta;
    }

    public void GeneraPosizioneRandom(int direzioneBiscotto){
        // Each axis is rolled uniformly within half the size on either side of the centre:
        // posizione (0,0,0) and dimensione (2,0,4) give x in [-1,1], y exactly 0 and z in [-2,2].
        PosizioneRandom = new Vector3(Random.Range(posizione.x - dimensione.x / 2f, posizione.x + dimensione.x / 2f), Random.Range(posizione.y - dimensione.y / 2f, posizione.y + dimensione.y / 2f), Random.Range(posizione.z - dimensione.z / 2f, posizione.z + dimensione.z / 2f));
        // The integer Random.Range yields whole degrees from 0 to 179, multiplied by
        // direzioneBiscotto, so a negative direction turns the cookie the other way around Y.
        RotazioneRandom = Quaternion.Euler(0, Random.Range(0, 180) * direzioneBiscotto, 0);
    }
}

[System.Serializable]
public class CoppiaColore{

    public Color color1, color2;
}

public class ControllerBiscottiNatale : MonoBehaviour {

    [Header("Biscotti")]
    public int numeroBiscotti;
    public int numeroBiscottiPerTipo;
    public CoppiaColore[] coloriScatolaCartone;

    [Header("Suoni")]
    public AudioClip suonoSlideTeglia;
    public AudioClip suonoScatolaChiusa;

    public Transform scatola;
    public Material materialeCartone;
    public Material materialeIcone;
    public Transform rotazioneBiscotti_A;
    public Transform rotazioneBiscotti_B;
    public Transform pernoCamera;
    public Transform containerBiscotti;

	public GameObject teglia;
    public Transform rotazioneCameraForno;
    public Transform rotazioneCameraTavolo;
    public AudioClip suonoCampanelloForno;
    public GameObject coperchio;
    public ParticleSystem particelleFumo;
    public AudioClip suonoInsert;

    public Box[] areeBiscotti;
    public BiscottoNatalizio[] listaBiscotti;
    public Mesh[] listaMesh;
    public Mesh[] listaMeshCollider;
	public IncavoBiscotti[] listaIncavi;

    [Header("Posizioni")]
    public Transform posizioneCoperchioAperto;
    public Transform posizioneCoperchioChiuso;
    public Transform posizioneScatolaInPosa;
    public Transform posizioneScatolaUscita;
    public Transform posizioneScatolaEntrata;
    public Transform posizioneTegliaFuori;
    public Transform posizioneTegliaInPosa;
    [Header("Stato")]
    [ReadOnly] public bool canTap;

    [ReadOnly] public bool isSfornando;
    [ReadOnly] public bool isChiudendoCoperchio;

    private Vector3[] posizioniBiscottiIniziali;
    /// <summary>
    /// Taken as a world position in Start and replaced by the container's local position at the end
    /// of each bake; CreaSchema puts new cookies at it and AncoraBiscotti moves the container back
    /// to it.
    /// </summary>
    private Vector3 posizioneContainerIniziale;

    [ReadOnly] public int coloreAttuale;

    [Header("Tipi")]
    [ReadOnly] public TipoBiscotto tipoRottura;
    public TipoDimensione dimensioni;
    public TipoDimensione dimensioneAttuale;
    /// <summary>
    /// Resources folder of the cookies' materials, with the final slash.
    /// </summary>
    public string percorsoMateriali;

    [SerializeField, ButtonInspector("CreaSchema"), EnableInPlayMode] private bool inspector_bottone_21;
    [SerializeField, ButtonInspector("RiposizionaBiscotti")] private bool inspector_bottone_22;
    [SerializeField, ButtonInspector("SfornaBiscotti")] private bool inspector_bottone_3;
    [SerializeField, ButtonInspector("ChiudiCoperchio"),EnableInPlayMode] private bool inspector_bottone_39;
    [SerializeField, ButtonInspector("SetBiscottiAttivi"),EnableInPlayMode] private bool inspector_bottone_229;
    [SerializeField, ButtonInspector("ControllaScatolaConclusa")] private bool inspector_bottone_65;


    IEnumerator Start() {
        // Nothing is recorded or baked until the splash loader has finished.
        yield return new WaitUntil(() => !SplashLoader.loading);
        posizioniBiscottiIniziali = new Vector3[areeBiscotti.Length];
        posizioneContainerIniziale = containerBiscotti.position;
        for (int i = 0; i < areeBiscotti.Length; i++)
            posizioniBiscottiIniziali[i] = areeBiscotti[i].posizione;
        canTap = true;
        isSfornando = false;
        isChiudendoCoperchio = false;
        coloreAttuale = 0;
        // The first bake starts from the oven, the only path that calls CreaSchema and so creates
        // the cookies.
        SfornaBiscotti(true);
    }

    public void CreaSchema()
    {
        BiscottoNatalizio.copiaContatore = 0;

        InitTexture initTexture = FindObjectOfType<InitTexture>();
        if (initTexture != null && initTexture.textureContainer != null)
        {
            for (int i = 0; i < areeBiscotti.Length; i++)
            {
                // One index picks both the entry of listaBiscotti to clone and its collider mesh,
                // so the two stay matched. listaBiscotti[i] is overwritten with each clone, so a
                // later pick below i clones a cookie made earlier in this loop. listaBiscotti,
                // listaMeshCollider and listaIncavi must all be at least as long as areeBiscotti.
                int valoreRandom = Random.Range(0, listaIncavi.Length);

                //Salvo il biscotto
                BiscottoNatalizio recipiente = Instantiate(listaBiscotti[valoreRandom], containerBiscotti);
                recipiente.transform.localPosition = posizioneContainerIniziale;

                int indexTima;
                // The Default cookie type takes the second texture of the container; any other
                // type takes the first.
                if (initTexture.tima.tipoTima == BiscottoNatalizio.ETipoBiscotto.Default)
                    indexTima = 1;
                else
                    indexTima = 0;
                Texture2D texture = (Texture2D)initTexture.textureContainer[indexTima];

                // The visible mesh is rolled on its own, independently of the collider chosen
                // above.
                recipiente.Init(texture, listaMesh[Random.Range(0,listaMesh.Length)],
                    listaMeshCollider[valoreRandom], initTexture.CheckTexture());

                //Sistemo il biscotto
                recipiente.transform.localScale = recipiente.scala;

                Rigidbody ribidi = recipiente.GetComponent<Rigidbody>();
                // The centre of mass must be set on the clone's Rigidbody before it is shown and
                // falls into place.
                ribidi.centerOfMass = recipiente.centroMassa;

                // The roll needs the cookie's direction, so it must come after Init; the rolled
                // spot is kept in the Box and reused as the cookie's target in the bake.
                areeBiscotti[i].GeneraPosizioneRandom(recipiente.getDirezioneBiscotto());


                //Setto la nuova posizione del biscotto
                recipiente.transform.localPosition = areeBiscotti[i].PosizioneRandom;
                recipiente.transform.rotation = areeBiscotti[i].RotazioneRandom;
                // Stays hidden until the bake coroutine has waited out the camera turn.
                recipiente.gameObject.SetActive(false);

                //Lo collego alla lista
                listaBiscotti[i] = recipiente;

                // Every slot starts empty and closed, with the offset of the cookie of the same
                // index.
                listaIncavi[i].parent = transform;
                listaIncavi[i].puoContenereBiscotto = false;
                listaIncavi[i].biscotto = null;
                listaIncavi[i].setOffset(recipiente.offsetIncavo);

            }
        }


    }

    public void SfornaBiscotti(bool parteDalForno = false) {
        // Ignoring calls during a bake keeps two coroutines from moving the same cookies.
        if (!isSfornando)
            StartCoroutine(SfornaBiscottiCoroutine(parteDalForno));
    }

    IEnumerator SfornaBiscottiCoroutine(bool parteDalForno = false) {
        //Se richiamato, blocca qualsiasi azione dell'utente
        canTap = false;
        isSfornando = true;

        // The oven path waits 2 seconds for the camera turn; the table path waits 1 second after
        // the tray animation starts.
        int secondi = 2;

        if (!parteDalForno)
        {
            RotazioneTavolo();
            teglia.GetComponent<Animation>().Play("FORNO_Teglia_apertura_Animation");
            AudioManager.Instance.Play(suonoSlideTeglia);
            particelleFumo.Stop();
            particelleFumo.Clear();

            secondi = 1;
        }
        else
        {
            RotazioneForno();

            // Only this path rebuilds the cookies; the table path reuses listaBiscotti as it is.
            CreaSchema();
        }


		yield return new WaitForSeconds(secondi);


        // Shows the cookies hidden by CreaSchema, then enables their colliders through
        // SetBiscottiAttivi.
        for (int i = 0; i < areeBiscotti.Length; i++)
            listaBiscotti[i].gameObject.SetActive(true);

		SetBiscottiAttivi(true);
        AudioManager.Instance.Play(suonoCampanelloForno, volume: 0.2f);

        int size = areeBiscotti.Length;

		// Each cookie sets off 0.2 seconds after the previous one: with 12 areas the last starts
		// after 2.4 seconds, then 2 more seconds pass before the box is placed.
		for(int i = 0; i < size;i++){
            listaBiscotti[i].VaiVerso(areeBiscotti[i].PosizioneRandom, areeBiscotti[i].RotazioneRandom);
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(2);

        // The box snaps into place, and the container's current local position becomes the one
        // AncoraBiscotti restores.
        scatola.localPosition = posizioneScatolaInPosa.localPosition;
        posizioneContainerIniziale = containerBiscotti.localPosition;


        particelleFumo.gameObject.SetActive(false);

        //Una volta finita l'animazione riabilito l'utente ad interagire
        isSfornando = false;
        // Input comes back only here, after the whole sequence has finished.
        canTap = true;
    }

    public void RiposizionaBiscotti()
    {
        for (int i = 0; i < areeBiscotti.Length; i++)
        {
            // Unlike the bake, this rolls new spots and moves each cookie there instantly, without
            // VaiVerso.
            areeBiscotti[i].GeneraPosizioneRandom(listaBiscotti[i].getDirezioneBiscotto());
            listaBiscotti[i].transform.localPosition = areeBiscotti[i].PosizioneRandom;
            listaBiscotti[i].transform.rotation = areeBiscotti[i].RotazioneRandom;
        }
    }

    public void SetBiscottiAttivi(bool valore)
    {
        for (int i = 0; i < areeBiscotti.Length; i++)
        {
            // Disabling both the collider and the cookie's own state keeps it from being touched
            // or moving on its own.
            listaBiscotti[i].GetComponent<Collider>().enabled = valore;
            listaBiscotti[i].SetAttivo(valore);
        }
    }

    /// <summary>
    /// The mesh of the cookies of the given type, for the slots' icons; null when no cookie has it.
    /// </summary>
    public Mesh GetMesh(TipoBiscotto tipo)
    {
        for (int i = 0; i < listaBiscotti.Length; i++)
            if (listaBiscotti[i] != null && listaBiscotti[i].tipo == tipo)
                return listaBiscotti[i].meshFilter.sharedMesh;
        return null;
    }

    public void AncoraBiscotti(Transform parent)
    {

        // Every cookie goes to the same local origin of the new parent, so they stack there.
        for (int i = 0; i < areeBiscotti.Length; i++)
        {
            listaBiscotti[i].transform.SetParent(parent);
            listaBiscotti[i].transform.localPosition = Vector3.zero;
        }

        // Only when the cookies return to the container is the container moved back to its
        // recorded position.
        if(parent == containerBiscotti)
            containerBiscotti.localPosition = posizioneContainerIniziale;
    }

    // verifica se un gameobject è uno dei biscotti
    public bool IsBiscottoAttivo(GameObject gameObject)
    {
        bool toRet = false;
        // The loop does not stop at the first match; the result is true if any of the first
        // areeBiscotti.Length cookies is this object.
        for (int i = 0; i < areeBiscotti.Length; i++)
        {
            if (listaBiscotti[i].gameObject == gameObject)
                toRet = true;
        }
        return toRet;
    }

    public BiscottoNatalizio PrendiBiscotto(GameObject gameObject)
    {
        BiscottoNatalizio toRet = null;
        // Returns the first matching cookie, or null when none matches.
        for (int i = 0; i < areeBiscotti.Length; i++)
        {
            if (listaBiscotti[i].gameObject == gameObject)
                return listaBiscotti[i];
        }
        return toRet;
    }

    public void ControllaScatolaConclusa()
    {
        // Integer division halves the area count (12 gives 6, 7 gives 3), and each closed slot
        // takes one off. The game ends only when the count is exactly zero. With more closed slots
        // than half, the unsigned count wraps past zero to a very large value, so the check fails.
        uint metaBiscotti = (uint)(areeBiscotti.Length / 2);
        for (int i = 0; i < areeBiscotti.Length; i++)
        {
            if (!listaIncavi[i].puoContenereBiscotto) metaBiscotti--;
        }
        if(metaBiscotti == 0)
            GameManager.Instance.partitaConclusa = true;
    }

    public void ChiudiCoperchio()
    {
        // A lid close cannot start during a bake or while another close is running.
        if (!isChiudendoCoperchio && !isSfornando)
            StartCoroutine(ChiudiCoperchioCoroutine());
    }

    IEnumerator ChiudiCoperchioCoroutine()
    {
        // The flag is not cleared here, so further calls do nothing until other code resets it.
        isChiudendoCoperchio = true;
        yield return new WaitForEndOfFrame();
        // The cookie holder turns to 180 degrees on Z over 1 second; the lid animation starts
        // halfway through it.
        LeanTween.rotate(rotazioneBiscotti_B.gameObject, new Vector3(0, 0, 180), 1f);
        yield return new WaitForSeconds(0.5f);
        coperchio.GetComponent<Animation>().Play();
        AudioManager.Instance.Play(suonoScatolaChiusa);
        yield return new WaitForSeconds(0.7f);
        // The box is reported ready 1.2 seconds after the rotation started.
        GameManager.Instance.scatolaPronta = true;
    }

    void RotazioneForno()
    {
        // Rotates this object, and with it the camera pivot, to the oven view over 1.5 seconds
        // with an overshooting ease, while the pivot's local position snaps at once.
        LeanTween.rotate(gameObject, rotazioneCameraForno.localEulerAngles, 1.5f).setEase(LeanTweenType.easeOutBack);
        pernoCamera.localPosition = new Vector3(0, 0.56f, 0.07f);
    }

    void RotazioneTavolo()
    {
        LeanTween.rotate(gameObject, rotazioneCameraTavolo.localEulerAngles, 1.5f).setEase(LeanTweenType.easeOutBack); 
        // The table view uses the same tween, with the pivot lower and further back than in the
        // oven view.
        pernoCamera.localPosition = new Vector3(0, 0.472f, -0.177f);
    }
}
