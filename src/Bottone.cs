/*
 * Turns pointer input, from Unity's EventSystem or from calls that pass a Tocco, into press, tap,
 * long-press, keep, release, cancel and drag callbacks. Each of these is paired with a sound and
 * with animations of the scale, position, rotation or color of a list of graphic elements. A press
 * sets premuto and clears the drag and long-press flags; Update then raises onKeep every frame
 * while premuto holds, and a ProtoTimer started on press may raise the long press. Pointer up
 * raises the tap before the release, while a drag start or a pointer exit ends the press early
 * with a cancel animation. Attiva and Disattiva switch the attivo state through the same animation
 * path, and Awake first stores each element's starting values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class Bottone : MonoBehaviour, IPointerDownHandler,
                                      IPointerUpHandler,
                                      IBeginDragHandler,
                                      IDragHandler,
                                      IEndDragHandler,
                                      IPointerExitHandler {
    /// <summary>
    /// The integer values matter: Anima turns them into a Suono.TipoSuono by number, so reordering
    /// or inserting members changes which sound each animation plays.
    /// </summary>
    public enum TipoAnimazione {
        Premi = 0,
        Rilascia = 1,
        Cancella = 2,
        Attiva = 3,
        Disattiva = 4
    }

    #region Serialized Fields
    /// <summary>
    /// Edits in the inspector call ValoreAttivoCambiatoInspector, which runs the full Attiva or
    /// Disattiva path, callbacks and sound included.
    /// </summary>
    [OnValueChanged(nameof(ValoreAttivoCambiatoInspector)), ToggleBottone, SerializeField] private bool attivo;
    /// <summary>
    /// Filled in by Start from this object's Touchable or TouchRect when left empty; OnPress,
    /// OnRelease and OnPointerUp read its isActiveAndEnabled on every press, so it must be set
    /// before the first pointer event.
    /// </summary>
    [Tooltip("Se non compare è perchè non ci sono componenti Touchable / TouchRect. È fondamentale dare opportuni nomi ai Touchable in quanto si andrà a richiamarli"), SerializeField] private Touchable touchable;

    [ButtonInspector, SerializeField, EnableIf("@this.")] private bool inspector_bottone_280;
    [ButtonInspector, SerializeField, EnableIf("@this.")] private bool inspector_bottone_281;
    /// <summary>
    /// When false, OnPress ignores the press and OnRelease ends one without callbacks or animation;
    /// changed at runtime by AttivaInterazione and DisattivaInterazione.
    /// </summary>
    [SerializeField, Tooltip("Imposta se deve essere interattiva")] private bool interactable;
    /// <summary>
    /// Gates DebugPrint, which logs this object's name together with each event.
    /// </summary>
    [Tooltip("Consente di impostare se deve stampare tutti gli eventi relativi al click")] public bool debug;

    #region Suono
    [SpaceStackable, SerializeField] private bool inspector_spaceAttribute_266;
    /// <summary>
    /// Suona returns at once when this is false, so no phase plays audio.
    /// </summary>
    [ToggleSinistra] public bool SUONO;
    [Colorato("gold"), EnableIf("SUONO == true")] public Suono suono;
    #endregion
    [SpaceStackable, SerializeField] private bool inspector_spaceAttribute_261;
    /// <summary>
    /// Passed to ProtoTimer.Loop.Start in OnPress together with the long-press check; it only
    /// matters when HasLongPress is true.
    /// </summary>
    [EnableIf("SUONO == true"), Tooltip("")] public float sogliaLongPress;
    #endregion

    #region Callback
    /// <summary>
    /// Every entry is checked for null before Invoke, so any of them can be left unassigned.
    /// </summary>
    public Callback callback;
    #endregion

    [Serializable]
    public class Callback {
        /// <summary>
        /// Events are invoked with no arguments, so listeners receive no pointer data.
        /// </summary>
        public EventoWrapped onTap;
        public EventoWrapped onLongPress;
        public EventoWrapped onPress;
        public EventoWrapped onKeep;
        public EventoWrapped onRelease;
        public EventoWrapped onExit;
        public EventoWrapped onBeginDrag;
        public EventoWrapped onDrag;
        public EventoWrapped onEndDrag;

        public EventoWrapped onAttiva;
        public EventoWrapped onDisattiva;
    }

    #region Animazioni
    [SpaceStackable, SerializeField] private bool inspector_spaceAttribute_2636;
    /// <summary>
    /// Anima walks these in list order and HasLongPress scans all of them, so an empty list gives
    /// no animation and no long press.
    /// </summary>
    [Reordable, Colorato("orange")] public List<Elemento> elementi;
    [ButtonInspector, SerializeField] private bool inspector_bottone_196;
    #endregion
    #region Sistema
    /// <summary>
    /// True between an accepted press and its release, drag or exit; Update raises onKeep while it
    /// holds, and both the long-press callback and OnPointerUp check it.
    /// </summary>
    private bool premuto;
    private float timerPremuto;

    /// <summary>
    /// Set when the long press fires and reset on the next press; it stops the following pointer up
    /// from counting as a tap.
    /// </summary>
    private bool hasLongPressed;
    private bool hasExit;

    /// <summary>
    /// Found once in Start; disabled while a drag begun on this button lasts and re-enabled in
    /// OnEndDrag.
    /// </summary>
    private UnityEngine.UI.ScrollRect scrollRect;
    private bool isInsideScrollRect;
    /// <summary>
    /// Set when a drag starts during a press; it blocks the tap and the long press, and it makes
    /// OnPointerExit return before touching the timer.
    /// </summary>
    private bool hasDragged;
    private bool hasCanceled;
    private bool isApplicationQuitting;
    #endregion

    #region Metodi chiamabili
    public bool IsAttivo() => attivo;
    private bool HasTouchable() => (touchable == null) == false;
    public bool IsInteractable() => interactable;

    /// <summary>
    /// Looks at every element's scale data whether or not SCALA is on. An element whose press
    /// target differs from its starting scale enables the long-press timer; if every press target
    /// equals its start, no timer starts and no long press can fire.
    /// </summary>
    private bool HasLongPress() => elementi.Any(e => e.scala.valoreIniziale != e.scala.onPress.valoreAnimazione);

    public bool HasDragged() => hasDragged;

    public void RimuoviTouchable() => touchable = null;
    public void SetTouchable(Touchable touchable) => this.touchable = touchable;
    /// <summary>
    /// Looks only for a Touchable on this object, unlike Start, which also tries TouchRect.
    /// </summary>
    public void ImpostaTouchable() => touchable = GetComponent < Touchable >();
    #endregion

    /// <summary>
    /// Runs with isAttivo true, so scale and rotation start from their valorePremuto values before
    /// any Start runs.
    /// </summary>
    private void Awake() {
        ImpostaValoriIniziali();
    }

    /// <summary>
    /// Falls back to a Touchable first and a TouchRect second only when none was assigned, then
    /// passes this button to it through Set.
    /// </summary>
    void Start() {
        if (touchable == null)
            touchable = GetComponent<Touchable>();
        if (touchable == null) {
            touchable = GetComponent<TouchRect>();
        }

        if (touchable != null)
            touchable.Set(this);

        // FindObjectOfType returns the first active ScrollRect in the scene, which need not
        // contain this button; with none found it is null and drags leave scrolling alone.
        scrollRect = GameObject.FindObjectOfType<ScrollRect>();
    }

    #region Elementi
    /// <summary>
    /// Inserts at index 0, so a new element goes to the top of the list.
    /// </summary>
    private void AggiungiElemento() {
        Elemento elemento = new Elemento();
        elementi.Insert(0, elemento);
    }

    /// <summary>
    /// The element's starting values are not taken here; PrendiValoriIniziali runs over the list
    /// only from Awake.
    /// </summary>
    public void AggiungiElementoRuntime(Elemento elemento) {
        elementi.Insert(0, elemento);
    }
    #endregion

    #region Touch Events
    /// <summary>
    /// Metodi richiamati dal sistema
    /// </summary>

    public void OnPointerDown(PointerEventData pointer) => OnPointerDown();

    /// <summary>
    /// The EventSystem handlers drop the event data and forward to the parameterless methods, as
    /// the Tocco overloads do, so both input paths share the same flags.
    /// </summary>
    public void OnPointerUp(PointerEventData pointer) => OnPointerUp();

    public void OnBeginDrag(PointerEventData pointer) => OnBeginDrag();

    public void OnDrag(PointerEventData pointer) => OnDrag();

    public void OnEndDrag(PointerEventData pointer) => OnEndDrag();

    public void OnPointerExit(PointerEventData pointer) => OnPointerExit();

    /// <summary>
    /// Metodi richiamati all'esterno
    /// </summary>

    public void OnPointerDown() => OnPress();

    public void OnPointerDown(Tocco tocco) => OnPointerDown();

    public void OnPointerUp() {
        // The tap is raised before the release, so onTap listeners run before onRelease. Only a
        // press still held and taken gives a tap: one that turned into a drag, was cancelled, went
        // on to a long press or was not taken (as OnRelease checks) gives no tap.
        if (premuto == true && hasDragged == false && hasLongPressed == false && interactable && touchable.isActiveAndEnabled)
            OnTap();

        // OnRelease runs even when no tap was raised, and it returns at once if premuto is already
        // false, as after a drag or an exit.
        OnRelease();
    }

    public void OnPointerUp(Tocco tocco) => OnPointerUp();

    /// <summary>
    /// A drag that starts during a press ends that press: clearing premuto stops onKeep and the
    /// long press, hasDragged blocks the tap, and the cancel animation plays.
    /// </summary>
    public void OnBeginDrag() {
        if (premuto == true) {
            premuto = false;
            hasDragged = true;
            OnCancel();
        }

        if (scrollRect != null) {
            scrollRect.enabled = false;
            isInsideScrollRect = true;
        }
    }

    public void OnBeginDrag(Tocco tocco) => OnBeginDrag();

    public void OnDrag() {
        if (callback.onDrag != null) {
            callback.onDrag.Invoke();
        }
    }

    public void OnDrag(Tocco tocco) => OnDrag();

    /// <summary>
    /// OnRelease does nothing here when OnBeginDrag has already cleared premuto; the scroll view is
    /// then re-enabled and sent an OnEndDrag built on the current EventSystem, carrying none of the
    /// real pointer data.
    /// </summary>
    public void OnEndDrag() {
        OnRelease();

        if (isInsideScrollRect == false)
            return;

        scrollRect.enabled = true;
        scrollRect.OnEndDrag(new PointerEventData(EventSystem.current));
    }

    public void OnEndDrag(Tocco tocco) => OnEndDrag();

    /// <summary>
    /// Leaving the button while pressed cancels the press, so the later pointer up raises neither
    /// tap nor release; during a drag the exit is only recorded, leaving the timer and drag state
    /// alone.
    /// </summary>
    public void OnPointerExit() {
        hasExit = true;

        if (hasDragged)
            return;

        // Stopping the timer here means a press that leaves the button before the threshold never
        // raises a long press.
        ProtoTimer.Loop.Stop(this);

        if (premuto == false)
            return;

        premuto = false;
        OnCancel();
    }

    public void OnPointerExit(Tocco tocco) => OnPointerExit();
    #endregion

    #region Touch Events nascosti
    /// <summary>
    /// Eventi del "touch" richiamati da Update e utilizzati internamente dal bottone
    /// </summary>
    private void Update() {
        // onKeep fires once per frame while pressed, plus once directly from OnPress when the
        // long-press timer starts.
        if (premuto == true) {
            OnKeep();
        }
    }

    /// <summary>
    /// The press counts only when the touchable is active and the button is interactable; it then
    /// resets the per-press flags, raises onPress, starts the long-press timer if any element needs
    /// it, and plays the press animation and sound.
    /// </summary>
    private void OnPress() {
        // With the touchable inactive, premuto is set without resetting flags, raising callbacks
        // or animating; OnRelease later clears it the same silent way.
        if (touchable.isActiveAndEnabled == false) {
            premuto = true;
            return;
        }

        if (!interactable) {
            return;
        }

        DebugPrint("On Press");

        premuto = true;
        hasDragged = false;
        hasLongPressed = false;
        hasExit = false;

        if (callback.onPress != null)
            callback.onPress.Invoke();

        if (HasLongPress()) {
            OnKeep();
            // The callback checks premuto and hasDragged again because the press may have ended or
            // turned into a drag before the timer fires; OnPointerExit and OnDisable stop the
            // timer outright.
            ProtoTimer.Loop.Start(this,
                                  sogliaLongPress,
                                  g => {
                                      if (premuto == false || hasDragged == true) {
                                          return;
                                      }

                                      OnLongPress();
                                  });
        }

        Anima(TipoAnimazione.Premi);
        // Because && binds tighter than ||, the channel flags guard only the movement term, so an
        // instant rotation or color press phase calls Redraw.Istantaneo on its own.
        if (elementi.Any(e => (e.MOVIMENTO == true || e.ROTAZIONE == true || e.COLORE == true) && e.movimento.onPress.istantaneo == true || e.rotazione.onPress.istantaneo == true || e.colore.onPress.istantaneo == true)) {
            Redraw.Istantaneo();
        }
    }

    /// <summary>
    /// Raises onTap only; the tap sound comes from the release animation, since OnPointerUp calls
    /// OnRelease right after this.
    /// </summary>
    private void OnTap() {
        DebugPrint("On Tap");

        if (callback.onTap != null) {
            callback.onTap.Invoke();
        }
    }

    /// <summary>
    /// Plays no animation of its own; setting hasLongPressed makes the pointer up that follows
    /// raise only the release.
    /// </summary>
    private void OnLongPress() {
        DebugPrint("On LongPress");
        hasLongPressed = true;

        if (callback.onLongPress != null) {
            callback.onLongPress.Invoke();
        }
    }

    private void OnKeep() {
        if (callback.onKeep != null) {
            callback.onKeep.Invoke();
        }
    }

    /// <summary>
    /// Raises no callback; only the cancel animation and its sound mark the cancelled press.
    /// </summary>
    private void OnCancel() {
        DebugPrint("On Cancel");
        Anima(TipoAnimazione.Cancella);
    }

    /// <summary>
    /// Returning when premuto is false turns every release after a drag, an exit or an ignored
    /// press into a no-op, and makes a second release of the same press do nothing.
    /// </summary>
    private void OnRelease() {
        if (premuto == false)
            return;
        if (touchable.isActiveAndEnabled == false) {
            premuto = false;
            return;
        }

        // Interaction turned off during the press: the press ends without callbacks, as above.
        if (!interactable) {
            premuto = false;
            return;
        }

        premuto = false;

        if (callback.onRelease != null)
            callback.onRelease.Invoke();

        Anima(TipoAnimazione.Rilascia);
        // As in OnPress, && binds first, so only the movement term needs its flag; any instant
        // rotation or color release phase triggers the redraw.
        if (elementi.Any(e => e.MOVIMENTO == true && e.movimento.onRelease.istantaneo == true || e.rotazione.onRelease.istantaneo == true || e.colore.onRelease.istantaneo == true)) {
            Redraw.Istantaneo();
        }
    }

    private void Suona(Suono.TipoSuono tipoSuono) {
        if (SUONO == false)
            return;

        // Suono is a class, so suonoTemp is the same object as suono and this assignment also
        // changes the tab shown in the inspector.
        Suono suonoTemp = suono;
        suonoTemp.tipoSuonoSelezionato = tipoSuono;
        ParametriSuono parametri = suonoTemp.PrendiParametriInBaseAlTipoSuono(tipoSuono);

        Audio(parametri);
    }

    /// <summary>
    /// Plays the sound's clip through the game's sound manager, its pitch varied by up to
    /// randomPitch; a phase without a clip is silent.
    /// </summary>
    private void Audio(ParametriSuono parametri) {
        if (parametri == null || parametri.suono == null || AudioManager.Instance == null)
            return;

        AudioManager.Instance.Play(parametri.suono, parametri.pitch, parametri.randomPitch, parametri.volume);
    }

    /// <summary>
    /// Needs a RectTransform on this object when debug is on; the printed name is the object's
    /// name.
    /// </summary>
    public void DebugPrint(object mess) {
        if (debug == true) {
            Debug.Log(GetComponent<RectTransform>().name + " - " + mess);
        }
    }
    #endregion

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; here it only refreshes
    /// each element's graphic reference.
    /// </summary>
    private void Reset() {
        foreach (Elemento elemento in elementi) {
            elemento.AggiornaGraphicElemento();
        }
    }

    private void OnApplicationQuit() {
        isApplicationQuitting = true;
    }

    /// <summary>
    /// Stops the long-press timer so it cannot fire for a button disabled in the middle of a press.
    /// </summary>
    private void OnDisable() {
        ProtoTimer.Loop.Stop(this);
    }

    #region Animazioni
    /// <summary>
    /// Each enabled channel of each element looks up its parameters for this type and animates the
    /// element's graphic, with this button passed along. Worked case: Cancella is 2, plus 1 gives
    /// 3, which is TipoSuono.OnCancel; Premi stays 0, which is OnPress.
    /// </summary>
    private void Anima(TipoAnimazione tipoAnimazione, bool istantaneo = false) {
        // The sound is picked by the integer value of TipoAnimazione: a release, which follows a
        // tap, plays OnTap, and from Cancella on the sounds sit one further down, past OnLongPress.
        Suona((Suono.TipoSuono)((int)tipoAnimazione + (tipoAnimazione >= TipoAnimazione.Cancella ? 1 : 0)));
        foreach (Elemento elemento in elementi) {
            if (elemento.SCALA == true)
                elemento.scala.PrendiParametriInBaseAlTipoAnimazione(tipoAnimazione).AnimaScala(this, elemento.graphic);
            if (elemento.MOVIMENTO == true)
                elemento.movimento.PrendiParametriInBaseAlTipoAnimazione(tipoAnimazione).AnimaMovimento(this, elemento.graphic);
            if (elemento.ROTAZIONE == true)
                elemento.rotazione.PrendiParametriInBaseAlTipoAnimazione(tipoAnimazione).AnimaRotazione(this, elemento.graphic);
            if (elemento.COLORE == true)
                elemento.colore.PrendiParametriInBaseAlTipoAnimazione(tipoAnimazione).AnimaColore(this, elemento.graphic);
        }
    }

    /// <summary>
    /// Redraw.Istantaneo runs before the animation when asked; a call with no argument picks the
    /// parameterless overload, so passing false and passing nothing behave the same.
    /// </summary>
    public void Attiva(bool animazioneIstantantea = false) {
        if (animazioneIstantantea == true) {
            Redraw.Istantaneo();
        }

        Attiva();
    }

    public void Attiva() {
        attivo = true;

        Anima(TipoAnimazione.Attiva);

        if (callback.onAttiva != null) {
            callback.onAttiva.Invoke();
        }
    }

    public void Disattiva(bool animazioneIstantantea = false) {
        if (animazioneIstantantea == true) {
            Redraw.Istantaneo();
        }

        Disattiva();
    }

    public void Disattiva() {
        attivo = false;

        Anima(TipoAnimazione.Disattiva);

        if (callback.onDisattiva != null) {
            callback.onDisattiva.Invoke();
        }
    }
    #endregion

    public void AttivaInterazione() => interactable = true;
    /// <summary>
    /// Only the flag changes; a press already under way then ends through OnRelease without
    /// callbacks.
    /// </summary>
    public void DisattivaInterazione() => interactable = false;

    #region Inspector
    /// <summary>
    /// Reruns the whole Attiva or Disattiva path, so onAttiva and onDisattiva listeners fire on
    /// inspector edits.
    /// </summary>
    private void ValoreAttivoCambiatoInspector() {
        if (attivo == true) {
            Attiva();
        }
        else {
            Disattiva();
        }
    }
    #endregion

    /// <summary>
    /// One graphic with four independent animation channels, each switched by its upper-case flag;
    /// the flag decides whether Anima and PrendiValoriIniziali touch that channel.
    /// </summary>
    [Serializable]
    public class Elemento {
        #region Serialized Fields
        [HideInInspector] public string nome;
        #region Generali
        [Header(" "), NoLabel, OnValueChanged(nameof(AggiornaGraphicElemento))] public GameObject gameObject;
        [HeaderStackable, SerializeField, EnableIf(nameof(gameObject))] private bool inspector_header_61;
        /// <summary>
        /// Set from gameObject by AggiornaGraphicElemento; PrendiValoriIniziali does nothing while
        /// it is null.
        /// </summary>
        [HideInInspector] public Graphic graphic;
        [HeaderStackable, SerializeField, EnableIf(nameof(graphic))] private bool inspector_header_11;
        [ButtonInspector, SerializeField, EnableIf(nameof(graphic))] private bool inspector_header_13;
        
        #endregion

        #region Elementi del bottone
        [ToggleSinistra, Space(16)] public bool SCALA;
        [EnableIf(nameof(SCALA)), Colorato("orange")] public Elemento.Scala scala;

        [ToggleSinistra, Space(16)] public bool MOVIMENTO;
        [EnableIf(nameof(MOVIMENTO)), Colorato("orange")] public Elemento.Movimento movimento;

        [ToggleSinistra, Space(16)] public bool ROTAZIONE;
        [EnableIf(nameof(ROTAZIONE)), Colorato("orange")] public Elemento.Rotazione rotazione;

        [ToggleSinistra, Space(16)] public bool COLORE;
        [EnableIf(nameof(COLORE)), Colorato("orange")] public Elemento.Colore colore;

        [SpaceStackable, SerializeField, Space(16f)] private bool inspector_spaceAttribute_103;
        #endregion
        #endregion

        #region Sistema
        private bool ComponenteGraficoMancante() => gameObject == null || gameObject.GetComponentInChildren<Graphic>() == null;
        private bool ComponenteGameObjectMancante() => gameObject == null;

        /// <summary>
        /// Reads the Graphic on gameObject itself; with no gameObject, the previous graphic stays.
        /// </summary>
        public void AggiornaGraphicElemento() {
            if (gameObject != null) {
                graphic = gameObject.GetComponent<Graphic>();
            }
        }

        /// <summary>
        /// Records each enabled channel's starting value, choosing between the deactivated and
        /// pressed values by isAttivo; color is left as it is.
        /// </summary>
        public void PrendiValoriIniziali(bool isAttivo = false) {
            AggiornaGraphicElemento();

            if (graphic == null) {
                return;
            }

            if (SCALA == true) {
                // With isAttivo false the starting scale is valoreDisattivato, otherwise
                // valorePremuto.
                scala.valoreIniziale = (isAttivo == false ? scala.valoreDisattivato : scala.valorePremuto);
                if (scala.usaRectTransform == true) {
                    RectTransform rectTransform = graphic.GetComponent<RectTransform>();
                    // The size is assigned inside the callback given to GetScreenSize, so it
                    // applies only when that callback runs.
                    new Android.Android().GetScreenSize(dimensione => rectTransform.sizeDelta = dimensione.x >= dimensione.y ? Redraw.GetRectTransformSize(1f) : Redraw.GetRectTransformSize(1f));
                }
            }
            if (MOVIMENTO == true) {
                // pos keeps the stored valoreIniziale unless valoreDisattivato is non-zero.
                // Example: valoreIniziale (10,5,0) with valoreDisattivato zero gives pos (10,5,0);
                // a valoreDisattivato of (0,-20,0) with isAttivo true gives valorePremuto instead.
                Vector3 pos = new Vector3(movimento.valoreIniziale.x, movimento.valoreIniziale.y, movimento.valoreIniziale.z);
                if (movimento.valoreDisattivato != Vector3.zero) {
                    pos = isAttivo == false ? movimento.valoreDisattivato : movimento.valorePremuto;
                }

                RectTransform rectTransform = graphic.GetComponent<RectTransform>();
                // All these writes hit the same transform, so the final world position assignment
                // decides where the graphic ends up; pos is then saved as valoreIniziale.
                rectTransform.anchoredPosition = new Vector3(pos.x, pos.y, pos.z);
                rectTransform.anchoredPosition3D = new Vector3(pos.x, pos.y, pos.z);
                rectTransform.localPosition = new Vector3(pos.x, pos.y, pos.z);
                rectTransform.position = new Vector3(pos.x, pos.y, pos.z);
                graphic.transform.position = new Vector3(pos.x, pos.y, pos.z);
                movimento.valoreIniziale = pos;
            }
            if (ROTAZIONE == true) {
                // Only the stored value changes; unlike movement, the graphic's rotation is not
                // set here.
                rotazione.valoreIniziale = (isAttivo == false ? rotazione.valoreDisattivato : rotazione.valorePremuto);
            }
        }
        #endregion

        #region Tabs
        /// <summary>
        /// Holds one ParametriAnimazione per TipoAnimazione; animazioneDaModificare only chooses
        /// which of them the inspector lets you edit, and only outside play mode.
        /// </summary>
        [Serializable]
        public class Animazione {
            [NoLabel] public Bottone.TipoAnimazione animazioneDaModificare;

            [Unfold, Tooltip(""), EnableIf("@this.IsEditingPress() == true")] public ParametriAnimazione onPress;
            [Unfold, Tooltip(""), EnableIf("@this.IsEditingRelease() == true")] public ParametriAnimazione onRelease;
            [Unfold, Tooltip(""), EnableIf("@this.IsEditingCancel() == true")] public ParametriAnimazione onCancel;
            [Unfold, Tooltip(""), EnableIf("@this.IsEditingActivate() == true")] public ParametriAnimazione onActivate;
            [Unfold, Tooltip(""), EnableIf("@this.IsEditingDeactivate() == true")] public ParametriAnimazione onDeactivate;

            [SpaceStackable, SerializeField] private bool inspector_spaceAttribute_203;

            private bool IsPlaying() => Application.isPlaying == true;
            private bool IsEditingPress() => animazioneDaModificare == Bottone.TipoAnimazione.Premi && Application.isPlaying == false;
            private bool IsEditingRelease() => animazioneDaModificare == Bottone.TipoAnimazione.Rilascia && Application.isPlaying == false;
            private bool IsEditingCancel() => animazioneDaModificare == Bottone.TipoAnimazione.Cancella && Application.isPlaying == false;
            private bool IsEditingActivate() => animazioneDaModificare == Bottone.TipoAnimazione.Attiva && Application.isPlaying == false;
            private bool IsEditingDeactivate() => animazioneDaModificare == Bottone.TipoAnimazione.Disattiva && Application.isPlaying == false;

            /// <summary>
            /// Maps each of the five TipoAnimazione members to its field and returns null for any
            /// other value.
            /// </summary>
            public ParametriAnimazione PrendiParametriInBaseAlTipoAnimazione(TipoAnimazione tipoAnimazione) {
                switch (tipoAnimazione) {
                    case Bottone.TipoAnimazione.Premi:
                        return onPress;
                    case Bottone.TipoAnimazione.Rilascia:
                        return onRelease;
                    case Bottone.TipoAnimazione.Cancella:
                        return onCancel;
                    case Bottone.TipoAnimazione.Attiva:
                        return onActivate;
                    case Bottone.TipoAnimazione.Disattiva:
                        return onDeactivate;
                    default:
                        return null;
                }
            }
        }

        [Serializable]
        public class Scala : Animazione {
            #region Serialized Fields
            [Tooltip("")] public bool usaRectTransform;
            [Colorato("red"), Tooltip(""), EnableIf("@this.IsEditingPress() && valorePremuto != valoreIniziale")] public Vector3 valorePremuto;
            [Colorato("red"), Tooltip(""), EnableIf("@this.IsEditingPress() && valoreDisattivato != valoreIniziale && valoreDisattivato != Vector3.zero")] public Vector3 valoreDisattivato;
            /// <summary>
            /// Written by PrendiValoriIniziali and compared by HasLongPress with the press phase's
            /// target.
            /// </summary>
            [Colorato("red"), Tooltip(""), EnableIf("@this.IsEditingRelease() && valoreIniziale != Vector3.one && valoreIniziale != Vector3.zero"), ReadOnly] public Vector3 valoreIniziale = Vector3.zero;

            [HeaderStackable, SerializeField, Colorato("red"), EnableIf("@this.IsPlaying() == false")] private bool inspector_header_225;
            #endregion
        }

        [Serializable]
        public class Movimento : Animazione {
            #region Serialized Fields
            [Colorato("brown"), Space(8), Tooltip(""), EnableIf("@this.IsEditingPress()")] public Vector3 valorePremuto;
            [Colorato("brown"), Space(8), Tooltip(""), EnableIf("@this.IsEditingPress()")] public Vector3 valoreDisattivato;
            [Colorato("brown"), Tooltip(""), EnableIf("@this.IsEditingRelease()"), ReadOnly] public Vector3 valoreIniziale = Vector3.zero;

            [HeaderStackable, SerializeField, Colorato("brown"), EnableIf("@this.IsPlaying() == false")] private bool inspector_header_225;
            #endregion
        }

        [Serializable]
        public class Rotazione : Animazione {
            #region Serialized Fields
            [Colorato("blue"), Tooltip(""), EnableIf("@this.IsEditingPress()")] public Vector3 valorePremuto;
            [Colorato("blue"), Tooltip(""), EnableIf("@this.IsEditingPress()")] public Vector3 valoreDisattivato;
            [Colorato("blue"), ReadOnly, Tooltip(""), EnableIf("@this.IsEditingRelease()")] public Vector3 valoreIniziale = Vector3.zero;

            [HeaderStackable, SerializeField, Colorato("blue"), EnableIf("@this.IsPlaying() == false")] private bool inspector_header_225;
            #endregion
        }

        [Serializable]
        public class Colore : Animazione {
            #region Serialized Fields
            [Colorato("purple"), Tooltip(""), EnableIf("@this.IsEditingPress()")] public Color valorePremuto;
            [Colorato("purple"), Tooltip(""), EnableIf("@this.IsEditingPress()")] public Color valoreDisattivato;
            /// <summary>
            /// Starts white, and PrendiValoriIniziali never changes it.
            /// </summary>
            [Colorato("purple"), ReadOnly, Tooltip(""), EnableIf("@this.IsEditingRelease()")] public Color valoreIniziale = Valori.bianco;

            [HeaderStackable, SerializeField, Colorato("purple"), EnableIf("@this.IsPlaying() == false")] private bool inspector_header_225;
            #endregion
        }
        #endregion
    }

    #region Chiamate iniziali
    /// <summary>
    /// Takes starting values with isAttivo false, so scale and rotation start from
    /// valoreDisattivato.
    /// </summary>
    private void SalvaValoriIniziali() {
        elementi.ForEach(elemento => elemento.PrendiValoriIniziali());
    }

    private void ImpostaValoriIniziali() {
        elementi.ForEach(elemento => elemento.PrendiValoriIniziali(isAttivo: true));
    }
    #endregion

    /// <summary>
    /// One ParametriSuono per sound phase; tipoSuonoSelezionato picks the one the inspector shows,
    /// and Suona writes it too.
    /// </summary>
    [Serializable]
    public class Suono {
        /// <summary>
        /// Order matters: Anima casts TipoAnimazione numbers into this enum, skipping OnLongPress,
        /// so Premi, Rilascia, Cancella, Attiva and Disattiva land on 0, 1, 3, 4 and 5.
        /// </summary>
        public enum TipoSuono {
            OnPress,
            OnTap,
            OnLongPress,
            OnCancel,
            OnActivate,
            OnDeactivate
        }

        [NoLabel] public Bottone.Suono.TipoSuono tipoSuonoSelezionato;

        [Unfold, EnableIf("@this.IsEditingPress() == true"), Tooltip("OnPress")] public Bottone.ParametriSuono onPress;
        [Unfold, EnableIf("@this.IsEditingTap() == true"), Tooltip("onTap - Toccata di un elemento interattivo o toccato quando non dovrebbe premere su di esso (ex. si punta e si cambia dito)")] public Bottone.ParametriSuono onTap;
        [Unfold, EnableIf("@this.IsEditingPressLongPress() == true"), Tooltip("onLongPress")] public Bottone.ParametriSuono onLongPress;
        [Unfold, EnableIf("@this.IsEditingCancel() == true"), Tooltip("onCancel - Evento richiamato quando si è deciso di non cliccare su un elemento come bottoni, caselle, ...")] public Bottone.ParametriSuono onCancel;
        [Unfold, EnableIf("@this.IsEditingActivate() == true"), Tooltip("onActivate - Attivazione di un elemento (es. casella checked)")] public Bottone.ParametriSuono onActivate;
        [Unfold, EnableIf("@this.IsEditingDeactivate() == true"), Tooltip("onDeactivate - Disattivazione di un elemento (es. casella checked che viene deselezionata)")] public Bottone.ParametriSuono onDeactivate;

        #region Sistema
        private bool IsEditingPress() => tipoSuonoSelezionato == Suono.TipoSuono.OnPress;
        private bool IsEditingTap() => tipoSuonoSelezionato == Suono.TipoSuono.OnTap;
        private bool IsEditingPressLongPress() => tipoSuonoSelezionato == Suono.TipoSuono.OnLongPress;
        private bool IsEditingCancel() => tipoSuonoSelezionato == Suono.TipoSuono.OnCancel;
        private bool IsEditingActivate() => tipoSuonoSelezionato == Suono.TipoSuono.OnActivate;
        private bool IsEditingDeactivate() => tipoSuonoSelezionato == Suono.TipoSuono.OnDeactivate;

        /// <summary>
        /// Returns null for values outside the enum, and Audio then plays nothing.
        /// </summary>
        public Bottone.ParametriSuono PrendiParametriInBaseAlTipoSuono(Suono.TipoSuono tipoSuono) {
            switch (tipoSuono) {
                case Suono.TipoSuono.OnPress:
                    return onPress;
                case Suono.TipoSuono.OnTap:
                    return onTap;
                case Suono.TipoSuono.OnLongPress:
                    return onLongPress;
                case Suono.TipoSuono.OnCancel:
                    return onCancel;
                case Suono.TipoSuono.OnActivate:
                    return onActivate;
                case Suono.TipoSuono.OnDeactivate:
                    return onDeactivate;
                default:
                    return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Handed to AudioManager.Instance.Play field by field; a null clip makes Audio skip the phase.
    /// </summary>
    [Serializable]
    public class ParametriSuono {
        public AudioClip suono;
        public float pitch;
        public float randomPitch;
        [Range(0f, 1f)] public float volume;
    }
}
