/*
 * Sets up and switches a cookie piece: CambiaBiscotto or ApplicaBiscotto record its type on the
 * shared ControllerBiscottiNatale and load its two materials from Resources by size, and SetAttivo
 * toggles it between a touchable, draggable physics object with a randomly plain or cream mesh and
 * an inert one. Collisions pass the stronger of impact speed and finger speed to suonoCollisione.
 * Init names and fills copies built by the controller, and VaiVerso tweens a piece into place.
 */
using System;
using UnityEngine;

public class BiscottoNatalizio : MonoBehaviour
{
    public void ApplicaBiscotto()
    {
        Debug.Log("ApplicaBiscotto");
        // The controller holds one tipoRottura, so among several cookies the last one applied
        // decides it.
        this.controller.tipoRottura = this.tipo;
        this.tipoAssegnato = true;
        Material[] sharedMaterials;
        // First slot: percorsoMateriali + "Piccolo/" or "Grande/" + the type's name; the second
        // slot is percorsoMateriali + "Crema" for both sizes.
        if (this.controller.dimensioni == TipoDimensione.Piccolo)
        {
            sharedMaterials = new Material[]
            {
                Resources.Load<Material>(this.controller.percorsoMateriali + "Piccolo/" + this.tipo.ToString()),
                Resources.Load<Material>(this.controller.percorsoMateriali + "Crema")
            };
        }
        else
        {
            sharedMaterials = new Material[]
            {
                Resources.Load<Material>(this.controller.percorsoMateriali + "Grande/" + this.tipo.ToString()),
                Resources.Load<Material>(this.controller.percorsoMateriali + "Crema")
            };
        }
        // Assigning sharedMaterials swaps the renderer's list without making per-renderer copies.
        base.GetComponent<MeshRenderer>().sharedMaterials = sharedMaterials;
    }

    public void CambiaBiscotto(TipoBiscotto tipo)
    {
        this.tipo = tipo;
        this.ApplicaBiscotto();
    }

    public void SetAttivo(bool valore)
    {
        this.attivo = valore;
        Debug.Log(string.Concat(new object[]
        {
            "Set attivo: ",
            valore,
            " ciao di Tizio ",
            this.tipo,
            " ",
            base.name
        }));
        // The interactive branch needs valore and the controller's two size values to match;
        // otherwise the cookie goes inert even when valore is true.
        if (this.attivo && this.controller.dimensioni == this.controller.dimensioneAttuale)
        {
            // Range(0, 2) yields 0 or 1, so half the time "Crema" is appended; for Piccolo the
            // path is Tavola/BiscottiNatalizi/Piccolo/Biscotto_Piccolo, with or without it.
            this.meshFilter.mesh = Resources.Load<Mesh>("Tavola/BiscottiNatalizi/" + this.controller.dimensioni.ToString() + "/Biscotto_" + this.controller.dimensioneAttuale.ToString() + (Convert.ToBoolean(UnityEngine.Random.Range(0, 2)) ? "Crema" : ""));
            base.gameObject.layer = LayerMask.NameToLayer(this.layerAttivo);
            this.meshFilterOmbra.gameObject.SetActive(true);
            this.meshCollider.enabled = true;
            this.touchable.enabled = true;
            this.touchable.dragDisabled = false;
            this.touchable.GetComponent<Rigidbody>().isKinematic = false;
            this.draggable.enabled = true;
            // Records the screen position at the moment of activation.
            this.posizioneIniziale = Camera.main.WorldToScreenPoint(base.transform.position);
            return;
        }
        // Inert state: hidden shadow, no collider, touch and drag off, kinematic body.
        base.gameObject.layer = LayerMask.NameToLayer(this.layerDisattivo);
        this.meshFilterOmbra.gameObject.SetActive(false);
        this.meshCollider.enabled = false;
        this.touchable.enabled = false;
        this.touchable.dragDisabled = true;
        this.touchable.GetComponent<Rigidbody>().isKinematic = true;
        this.draggable.enabled = false;
    }

    public bool IsAttivo()
    {
        return this.attivo;
    }

    private void OnCollisionEnter(Collision collisione)
    {
        SuonoCollisione suonoCollisione = this.suonoCollisione;
        Vector3 position = base.transform.position;
        float magnitude = collisione.relativeVelocity.magnitude;
        // Finger speed counts only while the touchable holds a touch; with none it is 0.
        float magnitude2 = this.touchable.tocco?.velocita ?? 0f;
        TipoBiscotto tipoRottura = TipoBiscotto.Male;
        ControllerBiscottiNatale componentInParent = collisione.transform.GetComponentInParent<ControllerBiscottiNatale>();
        if (componentInParent != null)
        {
            tipoRottura = componentInParent.tipoRottura;
        }
        // The larger speed drives the sound: an impact of 3 with a finger speed of 5 reports 5.
        suonoCollisione.Impatto(Mathf.Max(magnitude, magnitude2), collisione.gameObject);
    }

    [OnValueChanged]
    public TipoBiscotto tipo;

    public string layerAttivo;

    public string layerDisattivo;

    [Header("Script di controllo biscotti")]
    public ControllerBiscottiNatale controller;

    public MeshFilter meshFilter;

    public Rigidbody myRigidbody;

    public MeshFilter meshFilterOmbra;

    public MeshCollider meshCollider;

    public Touchable touchable;

    public Draggable draggable;

    public ParticleSystem particelleBriciole;

    public SuonoCollisione suonoCollisione;

    [ReadOnly]
    public bool attivo;

    [ReadOnly]
    public bool tipoAssegnato;

    private Vector3 posizioneIniziale;

    /// <summary>
    /// Numbers the copies made by the controller's CreaSchema, which resets it for each layout.
    /// </summary>
    public static int copiaContatore;

    public enum ETipoBiscotto { Default }

    [Header("Forma")]
    public Vector3 scala = Vector3.one;
    public Vector3 centroMassa;
    /// <summary>
    /// Height of the slot this cookie fits, passed to IncavoBiscotti.setOffset.
    /// </summary>
    public float offsetIncavo;
    /// <summary>
    /// 1 or -1: the way the cookie turns when the areas place it.
    /// </summary>
    public int direzioneBiscotto = 1;
    public float durataMovimento = 0.5f;

    public int getDirezioneBiscotto()
    {
        return direzioneBiscotto;
    }

    /// <summary>
    /// Sets up a copy made by the controller: its number, its visible mesh, its collider mesh and,
    /// when the texture source is valid, its texture.
    /// </summary>
    public void Init(Texture2D texture, Mesh mesh, Mesh meshCollisore, bool textureValida)
    {
        // Post-increment: the first copy after a reset is named Biscotto 0, the next Biscotto 1.
        name = "Biscotto " + copiaContatore++;
        meshFilter.mesh = mesh;
        meshCollider.sharedMesh = meshCollisore;
        // Reading material gives this renderer its own material instance before the texture is
        // set.
        if (textureValida)
            GetComponent<MeshRenderer>().material.mainTexture = texture;
    }

    /// <summary>
    /// Slides the cookie to the local position and turns it to the rotation given.
    /// </summary>
    public void VaiVerso(Vector3 posizione, Quaternion rotazione)
    {
        // Both tweens share durataMovimento and easeOutQuad, so position and rotation finish
        // together; the position is relative to the parent.
        LeanTween.moveLocal(gameObject, posizione, durataMovimento).setEase(LeanTweenType.easeOutQuad);
        LeanTween.rotate(gameObject, rotazione.eulerAngles, durataMovimento).setEase(LeanTweenType.easeOutQuad);
    }
}
