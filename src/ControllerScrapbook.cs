/*
 * Runs a scrapbook sheet in Unity. Touch events select objects on the sheet, and dragging moves,
 * turns or scales them. The code can also restack objects by level, delete them, slide a spawner
 * shelf with inertia and play a page-turn animation. Each object's livelloOccupato sets its y to
 * -0.01 times the level, and livelloPiuInAlto is the upper bound used when raising. The level and
 * delete methods act only on oggettoSelezionato, which OnPressTrigger, SelezionaOggetto and the
 * deselect handlers set or clear. The shelf's drag handlers store a speed in inerziaMensola that
 * Update spends after release, within limits computed once in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ControllerScrapbook : MonoBehaviour
{
    #region VARIABILI

    [Header("IMPOSTAZIONI")]
    public float velocitaRotazione; 
    /// <summary>
    /// Scale factor added for each world unit of horizontal drag in Scala mode, before the result
    /// is clamped to the object's intervalloScala.
    /// </summary>
    public float modificatoreScala; 
    /// <summary>
    /// OnDragTrigger and OnPressOggetto read this on every event, so a change made through
    /// CambiaModalitaInterazione applies from the next touch event.
    /// </summary>
    public ModalitaTrasformazione modalitaTrasformazione;
    public enum ModalitaTrasformazione
    {
        Nessuna,
        Rotazione,
        Scala,
        Trascinamento
    }
    [ReadOnly]
    public int numeroOggettiSpawnati = 0;
    public int numeroMassimoOggetti = 100;
    /// <summary>
    /// Highest stacking level in use. AlzaDiUnLivello and PortaInCima never raise an object past
    /// it. AlzaDiUnLivello can only increase it, and EliminaOggetto recomputes it when the top
    /// object is deleted.
    /// </summary>
    public int livelloPiuInAlto = 0;
    /// <summary>
    /// Multiplies the shelf's last drag speed to give the inertia it keeps after release.
    /// </summary>
    public float potenzaInerzia;
    /// <summary>
    /// Rate at which Update eases the shelf inertia towards zero; larger values stop the shelf
    /// sooner.
    /// </summary>
    public float velocitaInerzia;
    [Header("COMPONENTI")]
    public Material materialeOutline;
    
    public ParticleSystem particelleEffetto;
    public AudioClip suonoCreazione;
    public AudioClip suonoDistruzione;
    public AudioClip suonoPaginaGirata;
    public AudioClip suonoTroppiOggetti;
    public SpriteRenderer spriteRendererFoglio;
    public Transform pernoFoglio;
    public Transform rotazioneIniziale;
    public Transform rotazioneMedia;
    public Transform rotazioneFinale;
    public Transizione barraStrumenti;
    public Transizione pulsanteGiraPagina;    
    public Transizione avvisoTroppiOggetti;
    public Transform limiteDXMask;
    public Transform limiteSXMask;
    public Transform mensolaSpawner;
    [ReadOnly]
    public OggettoScrapbook oggettoSelezionato;
    [SerializeField, EnableIf("oggettoSelezionato", 1, 0),  ButtonInspector("AbbassaDiUnLivello", 25, 70, "CodeIcon")] bool inspector_bottone_21 = false;
    [SerializeField, EnableIf("oggettoSelezionato", 1, 0),  ButtonInspector("AlzaDiUnLivello", 25, 70, "CodeIcon")] bool inspector_bottone_221 = false;
    [SerializeField, EnableIf("oggettoSelezionato", 1, 0),  ButtonInspector("PortaInFondo", 40, 70, "CodeIcon", true, 1, 2, " ")] private bool inspector_bottone_221s = false;
    /// <summary>
    /// The level search, the top-level recomputation and deletion all go through this list, so an
    /// object missing from it is ignored by them.
    /// </summary>
    public List<OggettoScrapbook> listaOggettiSulFoglio = new List<OggettoScrapbook>();
    [HideInInspector]
    public bool mensolaSpawnerCanMove;
    private bool canTap;
    private Tween tweenInerzia;
    private bool isGirandoPagina;
    private Transform[] oggettiNellaMensola;
    bool IsOggettoSelezionato ()
    {
        return (bool)(oggettoSelezionato != null);
    }

    #endregion

    void Start()
    {
        // The shelf limits are read once here, so moving the mask limit transforms later does not
        // change how far the shelf can slide.
        limitiMensola = CalcolaLimitiMensola();
        canTap = true;
    }

    /// <summary>
    /// The sheet shows what the scrapbook's camera renders.
    /// </summary>
    public void OnCameraInizializzata(RenderTexture renderTexture)
    {
        spriteRendererFoglio.material.mainTexture = renderTexture;
    }

    /// <summary>
    /// Linear search that returns the first object in list order at that level, or null when none
    /// holds it.
    /// </summary>
    OggettoScrapbook TrovaOggettoAlLivelloCorrispondente(int livello){
        foreach(OggettoScrapbook oggetto in listaOggettiSulFoglio){
            if (oggetto.livelloOccupato == livello) return oggetto;
        }
        return null;
    }

    /// <summary>
    /// A non-null argument selects the object and shows it outlined. A null argument deselects, and
    /// gives the current selection, if there is one, its plain look back.
    /// </summary>
    public void SelezionaOggetto(OggettoScrapbook oggetto){
        if (oggetto != null){
            // Selecting a new object does not give the previous selection its mesh back;
            // OnPressTrigger deselects first for that reason.
            oggetto.DisattivaMesh();
            oggettoSelezionato = oggetto;
            return;
        }
        if (oggettoSelezionato != null) oggettoSelezionato.AttivaMesh();
        oggettoSelezionato = null;
        return;
    }

    #region UPDATE

    /// <summary>
    /// A shelf let go keeps sliding with the speed it had, slowing by velocitaInerzia, inside its
    /// limits.
    /// </summary>
    void Update()
    {
        // While the finger holds the shelf, the drag handlers move it, and with no inertia left
        // there is nothing to do.
        if (mensolaSpawnerCanMove || inerziaMensola == 0f)
            return;
        MuoviMensola(inerziaMensola * Time.deltaTime);
        // Mathf.Lerp clamps its factor to 0..1, so each frame removes that fraction of the speed.
        // For example, 10 with velocitaInerzia 5 and a frame of 0.02 s gives a factor of 0.1 and
        // leaves 9. A factor of 1 or more stops the shelf at once.
        inerziaMensola = Mathf.Lerp(inerziaMensola, 0f, velocitaInerzia * Time.deltaTime);
    }

    private void MuoviMensola(float spostamento)
    {
        // limitiMensola.x is the left bound and .y the right, so the shelf's x stays between the
        // two mask limits.
        float x = Mathf.Clamp(mensolaSpawner.position.x + spostamento, limitiMensola.x, limitiMensola.y);
        mensolaSpawner.position = new Vector3(x, mensolaSpawner.position.y, mensolaSpawner.position.z);
    }

    #endregion

    #region CONTROLLO OGGETTI

    /// <summary>
    /// Swaps the selection with the object one level lower. For example, a selection at 3 goes to 2
    /// (y = -0.02), while an object at 2 goes to 3 (y = -0.03). At level 0 nothing changes.
    /// </summary>
    public void AbbassaDiUnLivello ()
    {
        if (!IsOggettoSelezionato()) return;
        if(oggettoSelezionato.livelloOccupato == 0) return;
        if(oggettoSelezionato.livelloOccupato > 0){
            OggettoScrapbook oggettoe = TrovaOggettoAlLivelloCorrispondente(oggettoSelezionato.livelloOccupato - 1);
            oggettoSelezionato.livelloOccupato--;
            oggettoSelezionato.transform.position = new Vector3(oggettoSelezionato.transform.position.x, 
				                                        				0 - 0.01f * oggettoSelezionato.livelloOccupato, 
                                                                         oggettoSelezionato.transform.position.z);
            if(oggettoe != null){
                oggettoe.livelloOccupato++;
				oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
				                                           0 - 0.01f * oggettoe.livelloOccupato, 
				                                           oggettoe.transform.position.z);
            }
        }
    }

    public void AlzaDiUnLivello(){
        if (!IsOggettoSelezionato()) return;
        // The selection cannot pass livelloPiuInAlto, which also ends the loop in PortaInCima.
        if(oggettoSelezionato.livelloOccupato >= livelloPiuInAlto) return;
        OggettoScrapbook oggettoe = TrovaOggettoAlLivelloCorrispondente(oggettoSelezionato.livelloOccupato + 1);
        oggettoSelezionato.livelloOccupato++;
		oggettoSelezionato.transform.position = new Vector3 (oggettoSelezionato.transform.position.x, 
		                                           0 - 0.01f * oggettoSelezionato.livelloOccupato, 
		                                           oggettoSelezionato.transform.position.z);
		if (oggettoe != null) {
            oggettoe.livelloOccupato--;
			oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
			                                           0 - 0.01f * oggettoe.livelloOccupato, 
			                                           oggettoe.transform.position.z);
		} else 
		{
			// With no object above, the selection simply moves into an empty level; the maximum is
			// taken again but can only raise livelloPiuInAlto.
			int livelloMassimo = TrovaLivelloPiuInAlto();
            if(livelloMassimo > livelloPiuInAlto) livelloPiuInAlto = livelloMassimo;
		}
    }

    public void PortaInFondo ()
    {
        if (!IsOggettoSelezionato()) return;
        if(oggettoSelezionato.livelloOccupato == 0) return;
        // Every object below the selected one rises by one level, into the place it leaves. The
        // selected object ends at level 0 with y = 0.
        foreach(OggettoScrapbook oggettoe in listaOggettiSulFoglio){
            if (oggettoe.livelloOccupato < oggettoSelezionato.livelloOccupato) oggettoe.livelloOccupato++;
			// Every object has its y rewritten from its level, including those that kept their
			// level.
			oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
			                                           0 - 0.01f * oggettoe.livelloOccupato, 
			                                           oggettoe.transform.position.z);
        }
        // Subtracting the level from itself sets it to 0.
        oggettoSelezionato.livelloOccupato -= oggettoSelezionato.livelloOccupato;
        oggettoSelezionato.transform.position = new Vector3 (oggettoSelezionato.transform.position.x, 
                                           0, 
                                           oggettoSelezionato.transform.position.z);
        return;
    }

    public void PortaInCima ()
    {       
        if(!IsOggettoSelezionato()) return;
        if(oggettoSelezionato.livelloOccupato == livelloPiuInAlto) return;
        // Raises the selected object one level at a time, each step trading places with the object
        // above, so those above it drop by one and it ends pinned to livelloPiuInAlto.
        while (oggettoSelezionato.livelloOccupato < livelloPiuInAlto) AlzaDiUnLivello();
        oggettoSelezionato.livelloOccupato = livelloPiuInAlto;
		oggettoSelezionato.transform.position = new Vector3 (oggettoSelezionato.transform.position.x, 
		                                           0 - 0.01f * livelloPiuInAlto, 
		                                           oggettoSelezionato.transform.position.z);
	}

    public void PulsanteEliminaOggetto()
    {
        EliminaOggetto();
    }

    public void EliminaOggetto(bool suono = true)
    {
		
        if (!IsOggettoSelezionato()) return;
        numeroOggettiSpawnati--;
        // The object leaves the list before the top level is recomputed, so TrovaLivelloPiuInAlto
        // sees only the objects that remain.
        listaOggettiSulFoglio.Remove(oggettoSelezionato);
        if (oggettoSelezionato.livelloOccupato == livelloPiuInAlto)
        {
            livelloPiuInAlto = TrovaLivelloPiuInAlto();
        }
        EffettoScomparsa(oggettoSelezionato.transform.position);
		if (suono)
			MusicBox.instance.Suona("SFX_scrapbook_remove", true, 1f);
		oggettoSelezionato.Distruggi();
        // Clears oggettoSelezionato so the level methods ignore the object just destroyed.
        SelezionaOggetto(null);
    }

    /// <summary>
    /// Returns the highest level among the objects in the list, whatever their order. It returns 0
    /// when the list is empty.
    /// </summary>
    int TrovaLivelloPiuInAlto(){
        int idx = listaOggettiSulFoglio.Count - 1;
        // Enumerable.Max throws on an empty sequence, so the count is checked first.
        if(idx >= 0) return listaOggettiSulFoglio.Max(oggettoe => oggettoe.livelloOccupato);
        return 0;
    }

    /// <summary>
    /// Shifts every object up by the given number of levels and resets its y. For example, 2 turns
    /// level 1 into 3 with y = -0.03. livelloPiuInAlto is not updated here.
    /// </summary>
    private void AggiungiLivello(int livelliDaAggiungere){
        foreach(OggettoScrapbook oggettoe in listaOggettiSulFoglio){
            oggettoe.livelloOccupato += livelliDaAggiungere;
			oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
				0 - 0.01f * oggettoe.livelloOccupato, 
				oggettoe.transform.position.z);
        }
        return;
    }

    public void ToggleRitaglia()
    {
        if (!IsOggettoSelezionato()) return;
        // Forwards to the selected object; without a selection nothing happens.
        oggettoSelezionato.ToggleRitagliato();
    }

    /// <summary>
    /// Selects the highest object under the touch; a touch on the bare sheet deselects.
    /// </summary>
    public void OnPressTrigger(Tocco tocco)
    {
        if (!canTap) return;
        OggettoScrapbook toccato = null;
        foreach (RaycastHit hit in tocco.hits)
        {
            OggettoScrapbook oggetto = hit.collider.GetComponentInParent<OggettoScrapbook>();
            // Keeps the hit with the highest level; on equal levels the first hit found wins.
            if (oggetto != null && (toccato == null || oggetto.livelloOccupato > toccato.livelloOccupato))
                toccato = oggetto;
        }
        // Deselecting first gives the old selection its mesh back before the new one is chosen,
        // including when the same object is touched again.
        SelezionaOggetto(null);
        if (toccato != null) SelezionaOggetto(toccato);
    }

    #endregion

    #region ANIMAZIONI

    public void EffettoComparsa(Vector3 posizione)
    {
        AudioManager.Instance.Play(suonoCreazione);
    }

    /// <summary>
    /// EliminaOggetto calls this and, by default, also plays a sound through MusicBox.
    /// </summary>
    public void EffettoScomparsa(Vector3 posizione)
    {
        AudioManager.Instance.Play(suonoDistruzione);
    }

    public void GiraPagina()
    {        
        StartCoroutine(GiraPaginaCoroutine());
    }

    IEnumerator GiraPaginaCoroutine()
    {
        // Each call starts a new coroutine, and one that starts while a turn is running ends here
        // at once.
        if (isGirandoPagina) yield break;
        isGirandoPagina = true;
        // The pivot snaps to the start pose each time, so every turn starts from the same place
        // whatever the last one left.
        pernoFoglio.transform.position = rotazioneIniziale.transform.position;
        pernoFoglio.transform.rotation = rotazioneIniziale.transform.rotation;
        AudioManager.Instance.Play(suonoPaginaGirata);
        // Three steps in order: to the middle pose in 0.2 s, 180 degrees around Y in 0.5 s, then
        // to the final pose in 0.2 s. The flag is cleared only after the third.
        yield return AnimazioniScript.RuotaPosizione(pernoFoglio.transform, rotazioneMedia.transform.position, rotazioneMedia.transform.rotation, 0.2f, false, false);
        yield return AnimazioniScript.RuotaAsseY(pernoFoglio.transform, 180, 0.5f, "linear");
		yield return AnimazioniScript.RuotaPosizione(pernoFoglio.transform, rotazioneFinale.transform.position, rotazioneFinale.transform.rotation, 0.2f, false, false);
        isGirandoPagina = false;
    }

    #endregion

    #region EVENTI CLICK E DRAG

    public void OnPressOggetto(Tocco tocco)
    {
        if (modalitaTrasformazione == ModalitaTrasformazione.Scala)
        {
            Vector2 posizioneCliccata = tocco.posizioneMondo;
            // Converting to Vector2 keeps x and y only, so the offset is measured on those two
            // axes.
            Vector2 posizioneOggetto = oggettoSelezionato.transform.position;
            oggettoSelezionato.offset = posizioneCliccata - posizioneOggetto;
        }
    }

    // The object stays where the drag left it.
    public void OnReleaseOggetto(Tocco tocco)
    {
    }

    /// <summary>
    /// Dragging over the sheet moves, turns or scales the selection, as modalitaTrasformazione says.
    /// The sheet lies on x and z; y is kept for the stacking level.
    /// </summary>
    public void OnDragTrigger(Tocco tocco)
    {
        if (!IsOggettoSelezionato()) return;
        Transform oggetto = oggettoSelezionato.transform;
        Vector3 delta = tocco.deltaPosizioneMondo;
        switch (modalitaTrasformazione)
        {
            case ModalitaTrasformazione.Trascinamento:
                // Only x and z follow the finger, so the object keeps the y its level gives it.
                oggetto.position += new Vector3(delta.x, 0f, delta.z);
                break;
            case ModalitaTrasformazione.Rotazione:
                // Turns around world Y by delta.x times velocitaRotazione degrees; vertical motion
                // has no effect.
                oggetto.Rotate(0f, delta.x * velocitaRotazione, 0f, Space.World);
                break;
            case ModalitaTrasformazione.Scala:
                // The current factor is localScale.x over scalaIniziale.x, plus the drag. For
                // example, 3 over 2 gives 1.5; a delta.x of 0.5 with modificatoreScala 0.4 gives
                // 1.7, inside a range of 0.5 to 2. The object's scale then becomes scalaIniziale
                // times 1.7.
                float scala = Mathf.Clamp(oggetto.localScale.x / oggettoSelezionato.scalaIniziale.x + delta.x * modificatoreScala,
                    oggettoSelezionato.intervalloScala.x, oggettoSelezionato.intervalloScala.y);
                oggetto.localScale = oggettoSelezionato.scalaIniziale * scala;
                break;
        }
    }

    // Lifting the finger ends the transformation; the selection stays.
    public void OnReleaseTrigger(Tocco tocco)
    {
    }

    #endregion

    #region EVENTI GESTURE

    /// <summary>
    /// Rotation, pan and pinch gestures change nothing here; transformations come from
    /// OnDragTrigger.
    /// </summary>
    public void OnRotationChangedTrigger(Gesture gesture)
    {
    }

    public void OnPanChangedTrigger(Gesture gesture)
    {
    }

    public void OnPinchChangedTrigger(Gesture gesture)
    {
    }

    #endregion

    #region EVENTI MENSOLA SPAWN

    public void OnPressMensolaSpawner(Tocco tocco)
    {
        mensolaSpawnerCanMove = true;
        // Grabbing the shelf stops any remaining inertia at once.
        inerziaMensola = 0f;
    }

    /// <summary> The shelf slides sideways with the finger. </summary>
    public void OnDragMensolaSpawner(Tocco tocco)
    {
        if (!mensolaSpawnerCanMove) return;
        MuoviMensola(tocco.deltaPosizioneMondo.x);
        // The speed in units per second is the delta over the frame time, scaled by
        // potenzaInerzia. For example, 0.1 in 0.02 s gives 5 times potenzaInerzia. The check
        // avoids dividing by a zero frame time.
        inerziaMensola = Time.deltaTime > 0f ? tocco.deltaPosizioneMondo.x / Time.deltaTime * potenzaInerzia : 0f;
    }

    public void OnReleaseMensolaSpawner(Tocco tocco)
    {
        // From here Update slides the shelf with the last stored speed.
        mensolaSpawnerCanMove = false;
    }

    /// <summary>
    /// Left and right x bounds for the shelf, filled in Start.
    /// </summary>
    Vector2 limitiMensola;

    /// <summary>
    /// Signed shelf speed in units per second; it is set while dragging, spent by Update after
    /// release and reset on a new press.
    /// </summary>
    float inerziaMensola;

    /// <summary> The x the shelf may reach, between the sheet's mask limits. </summary>
    private Vector2 CalcolaLimitiMensola()
    {
        return new Vector2(limiteSXMask.position.x, limiteDXMask.position.x);
    }

    #endregion

    #region EVENTI PULSANTI

    /// <summary>
    /// Deselects and gives the current selection its mesh back.
    /// </summary>
    public void OnTapTouchableDeselect(Tocco tocco)
    {
    	SelezionaOggetto(null);
    }

    public void CambiaModalitaInterazione(ModalitaTrasformazione modalita)
    {
        modalitaTrasformazione = modalita;
    }

    #endregion
}
