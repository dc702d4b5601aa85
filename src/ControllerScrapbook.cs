using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each object's stacking level maps to its Y position as -0.01 per level, so level 3 sits at y =
/// -0.03 and level 0 at y = 0. Every reordering method below rewrites Y with this same formula.
/// Change it in one place and the others must follow.
/// </summary>
public class ControllerScrapbook : MonoBehaviour
{
    #region VARIABILI

    [Header("IMPOSTAZIONI")]
    public float velocitaRotazione; 
    public float modificatoreScala; 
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
    public int livelloPiuInAlto = 0;
    public float potenzaInerzia;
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
        
    }

    public void OnCameraInizializzata(RenderTexture renderTexture)
    {
    }

    OggettoScrapbook TrovaOggettoAlLivelloCorrispondente(int livello){
        foreach(OggettoScrapbook oggetto in listaOggettiSulFoglio){
            if (oggetto.livello == livello) return oggetto;
        }
        return null;
    }

    /// <summary>
    /// A non-null argument selects the object and hides its mesh. A null argument deselects, and
    /// restores the mesh of the current selection if there is one.
    /// </summary>
    public void SelezionaOggetto(OggettoScrapbook oggetto){
        if (oggetto != null){
            oggetto.DisattivaMesh();
            oggettoSelezionato = oggetto;
            return;
        }
        if (oggettoSelezionato != null) oggettoSelezionato.AttivaMesh();
        oggettoSelezionato = null;
        return;
    }

    #region UPDATE

    void Update()
    {
    }

    #endregion

    #region CONTROLLO OGGETTI

    public void AbbassaDiUnLivello ()
    {
        if (!IsOggettoSelezionato()) return;
        if(oggettoSelezionato.livello == 0) return;
        if(oggettoSelezionato.livello > 0){
            // Looks up the neighbour before decrementing, so the lookup uses the selected object's
            // old level minus one. The two objects then trade places. Level 0 is the floor and
            // never goes negative here.
            OggettoScrapbook oggettoe = TrovaOggettoAlLivelloCorrispondente(oggettoSelezionato.livello - 1);
            oggettoSelezionato.livello--;
            oggettoSelezionato.transform.position = new Vector3(oggettoSelezionato.transform.position.x, 
				                                        				0 - 0.01f * oggettoSelezionato.livello, 
                                                                         oggettoSelezionato.transform.position.z);
            if(oggettoe != null){
                oggettoe.livello++;
				oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
				                                           0 - 0.01f * oggettoe.livello, 
				                                           oggettoe.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Swaps levels with the object one level above, if any, and refuses once the stored top level
    /// is reached.
    /// </summary>
    public void AlzaDiUnLivello(){
        if (!IsOggettoSelezionato()) return;
        if(oggettoSelezionato.livello >= livelloPiuInAlto) return;
        OggettoScrapbook oggettoe = TrovaOggettoAlLivelloCorrispondente(oggettoSelezionato.livello + 1);
        oggettoSelezionato.livello++;
		oggettoSelezionato.transform.position = new Vector3 (oggettoSelezionato.transform.position.x, 
		                                           0 - 0.01f * oggettoSelezionato.livello, 
		                                           oggettoSelezionato.transform.position.z);
		if (oggettoe != null) {
            oggettoe.livello--;
			oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
			                                           0 - 0.01f * oggettoe.livello, 
			                                           oggettoe.transform.position.z);
		} else 
		{
			// Reached only when no object sat on the level above, so the raised object may now be
			// the highest one. The stored top is only ever raised here, never lowered.
			int livelloMassimo = TrovaLivelloPiuInAlto();
            if(livelloMassimo > livelloPiuInAlto) livelloPiuInAlto = livelloMassimo;
		}
    }

    public void PortaInFondo ()
    {
        if (!IsOggettoSelezionato()) return;
        if(oggettoSelezionato.livello == 0) return;
        // Shifts every object up by the selected object's level, the selected one included, before
        // the loop and the reset below. The selected object ends at level 0 with y = 0.
        AggiungiLivello(oggettoSelezionato.livello);
        foreach(OggettoScrapbook oggettoe in listaOggettiSulFoglio){
            oggettoe.livello += (oggettoSelezionato.livello);
			oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
			                                           0 - 0.01f * oggettoe.livello, 
			                                           oggettoe.transform.position.z);
        }
        // Subtracting the level from itself sets it to 0, which matches the y = 0 written just
        // below.
        oggettoSelezionato.livello -= oggettoSelezionato.livello;
        oggettoSelezionato.transform.position = new Vector3 (oggettoSelezionato.transform.position.x, 
                                           0, 
                                           oggettoSelezionato.transform.position.z);
        return;
    }

    public void PortaInCima ()
    {       
        if(!IsOggettoSelezionato()) return;
        if(oggettoSelezionato.livello == livelloPiuInAlto) return;
        // Raises every object, the selected one included, by the gap to the top. The selected
        // object is then pinned to livelloPiuInAlto. For example, with top 5 and selected level 2,
        // all objects rise by 3.
        AggiungiLivello(livelloPiuInAlto - oggettoSelezionato.livello);
        oggettoSelezionato.livello = livelloPiuInAlto;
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
        // Removal comes before recomputing the top level, so the deleted object is not counted in
        // the new top.
        listaOggettiSulFoglio.Remove(oggettoSelezionato);
        if (oggettoSelezionato.livello == livelloPiuInAlto)
        {
            livelloPiuInAlto = TrovaLivelloPiuInAlto();
        }
        // The position is read for the effect and the sound before Distruggi runs, while the
        // transform is still available.
        EffettoScomparsa(oggettoSelezionato.transform.position);
		// The suono parameter lets callers delete an object without playing the removal sound. The
		// disappearance effect still plays.
		if (suono)
			PuntoAudioScrapbook.CreaInPosizione(1, 2.0f, oggettoSelezionato.transform.position, "SFX_scrapbook_remove", true);
		oggettoSelezionato.Distruggi();
        SelezionaOggetto(null);
    }

    /// <summary>
    /// Returns the level of the last object in the list, not a scan for the maximum, so it depends
    /// on list order. It returns 0 when the list is empty.
    /// </summary>
    int TrovaLivelloPiuInAlto(){
        int idx = listaOggettiSulFoglio.Count - 1;
        if(idx >= 0) return listaOggettiSulFoglio[idx].livello;
        return 0;
    }

    private void AggiungiLivello(int livelliDaAggiungere){
        foreach(OggettoScrapbook oggettoe in listaOggettiSulFoglio){
            oggettoe.livello += livelliDaAggiungere;
			oggettoe.transform.position = new Vector3 (oggettoe.transform.position.x, 
				0 - 0.01f * oggettoe.livello, 
				oggettoe.transform.position.z);
        }
        return;
    }

    public void ToggleRitaglia()
    {
    }

    public void OnPressTrigger(Tocco tocco)
    {
    }

    #endregion

    #region ANIMAZIONI

    public void EffettoComparsa(Vector3 posizione)
    {
        SfxTempController.Crea(suonoCreazione, posizione);
    }

    public void EffettoScomparsa(Vector3 posizione)
    {
        SfxTempController.Crea(suonoDistruzione, posizione);
    }

    public void GiraPagina()
    {        
        StartCoroutine(GiraPaginaCoroutine());
    }

    IEnumerator GiraPaginaCoroutine()
    {
        // The flag makes repeated taps during a turn start coroutines that exit at once. This
        // means only one turn animates at a time.
        if (isGirandoPagina) yield break;
        isGirandoPagina = true;
        // The pivot snaps to the start pose first, so each turn begins from the same place even if
        // the previous turn ended elsewhere.
        pernoFoglio.transform.position = rotazioneIniziale.transform.position;
        pernoFoglio.transform.rotation = rotazioneIniziale.transform.rotation;
        SfxTempController.Crea(suonoPaginaGirata);
        // The three steps run in sequence, 0.2 s + 0.5 s + 0.2 s = 0.9 s in total. The middle step
        // flips the sheet 180° on Y.
        yield return AnimazioniScript.RuotaPosizione(pernoFoglio.transform, rotazioneMedia.transform.position, rotazioneMedia.transform.rotation, 0.2f, false, false);
        yield return AnimazioniScript.RuotaAsseY(pernoFoglio.transform, 180, 0.5f, "linear");
		yield return AnimazioniScript.RuotaPosizione(pernoFoglio.transform, rotazioneFinale.transform.position, rotazioneFinale.transform.rotation, 0.2f, false, false);
        isGirandoPagina = false;
    }

    #endregion

    #region EVENTI CLICK E DRAG

    public void OnPressOggetto(Tocco tocco)
    {
        // Reads oggettoSelezionato without a null check, so scale mode expects a selection to
        // exist. The offset is the touch relative to the object. For example, a touch at (3,2) on
        // an object at (1,1) gives (2,1).
        if (modalitaTrasformazione == ModalitaTrasformazione.Scala)
        {
            Vector2 posizioneCliccata = tocco.posizioneMondo;
            Vector2 posizioneOggetto = oggettoSelezionato.transform.position;
            oggettoSelezionato.offset = posizioneCliccata - posizioneOggetto;
        }
    }

    public void OnReleaseOggetto(Tocco tocco)
    {
    }

    public void OnDragTrigger(Tocco tocco)
    {
    }

    public void OnReleaseTrigger(Tocco tocco)
    {
    }

    #endregion

    #region EVENTI GESTURE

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
    }

    public void OnDragMensolaSpawner(Tocco tocco)
    {
    }

    public void OnReleaseMensolaSpawner(Tocco tocco)
    {
    }

    Vector2 limitiMensola;

    private Vector2 CalcolaLimitiMensola()
    {
        return Vector2.zero;
    }

    #endregion

    #region EVENTI PULSANTI

    public void OnTapTouchableDeselect(Tocco tocco)
    {
    	SelezionaOggetto(null);
    }

    public void CambiaModalitaInterazione(ModalitaTrasformazione modalita)
    {
    }

    #endregion
}
