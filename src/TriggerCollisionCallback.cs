/*
 * Forwards Unity physics messages (trigger and collision enter, stay and exit, in both 3D and 2D)
 * to UnityEvents set in the Inspector. Each message handler first drops the contact when tag
 * filtering is on and the other object's tag is not listed. It then hands the contact to one of
 * four shared helpers, which may log it and then invoke the matching event. The dimensione field
 * only decides which event groups the Inspector lets you edit and which collider Reset creates.
 * The handlers themselves fire for whichever physics system delivers messages.
 */
using Pompelmo.Sap;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Utilizzare solo per prefab specifici, NON è standard richiamare direttamente da qui.
/// </summary>
public partial class TriggerCollisionCallback: MonoBehaviour
{
	// Public

	[Header("Se Trigger è 3D, Solid va impostato a TRUE")]
	public Dimensioni dimensione;
	/// <summary>
	/// Read by Is3D and Is2D to gate Inspector fields, and by Reset to pick the collider it
	/// creates.
	/// </summary>
	public enum Dimensioni
	{
		TreDimensioni3D,
		Bidimensionale2D
	}
	/// <summary>
	/// Logs appear only in the editor, because DebugPrint also checks Application.isEditor.
	/// </summary>
	[Tooltip("Opzione utile per il debug in editor per capire quando una collisione è realmente avvenuta")]
	public bool debugLog;

    [Space()]
    [HeaderStackable("Sogliatura"), SerializeField]
    bool inspector_header_31;
    [ToggleSinistra] public bool usaSogliaImpatto;
    [Indent, EnableIf("usaSogliaImpatto")] public float sogliaImpatto;

    [Space()]
    [HeaderStackable("Confronto"), SerializeField]
    bool inspector_header_38;
    /// <summary>
    /// When on, every handler returns early unless the other object's tag is in
    /// compareTag.listaTag, so an empty list blocks every event and log.
    /// </summary>
    [ToggleSinistra] public bool usaTag;
    [Serializable]public class TagDaComparare {
        [Reordable] public List<string> listaTag;
        [ButtonInspector, SerializeField] bool inspector_bottone_49;
        /// <summary>
        /// Appends an empty string as a new tag slot to be filled in the Inspector.
        /// </summary>
        void AggiungiElemento () {listaTag.Add("");}
    } [Indent, EnableIf("usaTag")] public TagDaComparare compareTag;

    [Space()]
    [HeaderStackable("Richiami condizionati alle collisioni (logicamente non creano alcun effetto di barriera)"), SerializeField]
    private bool inspector_header_54;
	/// <summary>
	/// EnableIf refers to Is3D and Is2D by name as a string, so renaming those methods breaks this
	/// gating without any compile error.
	/// </summary>
	[EnableIf("Is3D")] public EventiTrigger3D eventiTrigger3D;
	[EnableIf("Is3D")] public EventiCollisione3D eventiCollisione3D;

    [EnableIf("Is2D")] public EventiTrigger2D eventiTrigger2D;
    [EnableIf("Is2D")] public EventiCollisione2D eventiCollisione2D;

    /// <summary>
    /// Each wrapper groups the enter, stay and exit events of one kind, so a single Inspector field
    /// holds all three.
    /// </summary>
    [Serializable]
    public class EventiCollisione2D
    {
        public UnityEventCollisione2D eventoCollisionEnter2D;
        public UnityEventCollisione2D eventoCollisionStay2D;
        public UnityEventCollisione2D eventoCollisionExit2D;
    }

    [Serializable]
    public class EventiCollisione3D
    {
        public UnityEventCollisione eventoCollisionEnter;
        public UnityEventCollisione eventoCollisionStay;
        public UnityEventCollisione eventoCollisionExit;
    }

    [Serializable]
    public class EventiTrigger2D
    {
        public UnityEventTrigger2D eventoTriggerEnter2D;
        public UnityEventTrigger2D eventoTriggerStay2D;
        public UnityEventTrigger2D eventoTriggerExit2D;
    }

    [Serializable]
    public class EventiTrigger3D
    {
        public UnityEventTrigger eventoTriggerEnter;
        public UnityEventTrigger eventoTriggerStay;
        public UnityEventTrigger eventoTriggerExit;
    }

    #region Chiamate richiami automatici in Inspector e altri richiami all'interno dello script
    /// <summary>
    /// Used only through the EnableIf strings; no code in this class calls it.
    /// </summary>
    bool Is3D()
    {
        return dimensione == Dimensioni.TreDimensioni3D;
    }

    bool Is2D()
    {
        return dimensione == Dimensioni.Bidimensionale2D;
    }
    #endregion

    #region 3D Callbacks
	#region Interazioni trigger
	/// <summary>
	/// Unity sends this only for 3D trigger contacts. The handler does not check dimensione, so it
	/// still fires in 2D mode if a 3D trigger collider is present.
	/// </summary>
	void OnTriggerEnter(Collider collisore)
	{
		#region comparaAltrimentiInterrompi
		// With usaTag true and listaTag holding only "Player", an object tagged "Enemy" returns
		// here, and nothing is logged or invoked.
		if (usaTag && !compareTag.listaTag.Contains(collisore.gameObject.tag))
			return;
		#endregion

		// The handler name is passed along so the debug line shows which message arrived.
		Trigger(collisore, eventiTrigger3D.eventoTriggerEnter, "OnTriggerEnter");
    }

    /// <summary>
    /// Stay può generare errori, non è standard utilizzarlo
    /// </summary>
    void OnTriggerStay(Collider collisore)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisore.gameObject.tag))
			return;
		#endregion

		Trigger(collisore, eventiTrigger3D.eventoTriggerStay, "OnTriggerStay");
    }
	private void OnTriggerExit(Collider collisore)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisore.gameObject.tag))
			return;
		#endregion

		Trigger(collisore, eventiTrigger3D.eventoTriggerExit, "OnTriggerExit");
    }
	#endregion

	#region Interazioni collisioni
	void OnCollisionEnter(Collision collisione)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisione.gameObject.tag))
			return;
		#endregion

		Collisione(collisione, eventiCollisione3D.eventoCollisionEnter, "OnCollisionEnter");
    }

    void OnCollisionStay(Collision collisione)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisione.gameObject.tag))
			return;
		#endregion

		Collisione(collisione, eventiCollisione3D.eventoCollisionStay, "OnCollisionStay");
    }
    private void OnCollisionExit(Collision collisione)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisione.gameObject.tag))
			return;
		#endregion

		Collisione(collisione, eventiCollisione3D.eventoCollisionExit, "OnCollisionExit");
    }
	#endregion
	#endregion

	#region 2D Callbacks
	#region Interazioni trigger
	/// <summary>
	/// Unity sends this only for 2D physics contacts, whatever dimensione is set to.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collisore)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisore.gameObject.tag))
			return;
		#endregion

		Trigger2D(collisore, eventiTrigger2D.eventoTriggerEnter2D, "OnTriggerEnter2D");
    }

    /// <summary>
    /// Stay può generare errori, non è standard utilizzarlo
    /// </summary>
    void OnTriggerStay2D(Collider2D collisore)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisore.gameObject.tag))
			return;
		#endregion

		Trigger2D(collisore, eventiTrigger2D.eventoTriggerStay2D, "OnTriggerStay2D");
    }

    private void OnTriggerExit2D(Collider2D collisore)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisore.gameObject.tag))
			return;
		#endregion

		Trigger2D(collisore, eventiTrigger2D.eventoTriggerExit2D, "OnTriggerExit2D");
    }
	#endregion

	#region Interazioni collisioni
	void OnCollisionEnter2D(Collision2D collisione)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisione.gameObject.tag))
			return;
		#endregion

		Collisione2D(collisione, eventiCollisione2D.eventoCollisionEnter2D, "OnCollisionEnter2D");
    }

    /// <summary>
    /// Stay può generare errori, non è standard utilizzarlo
    /// </summary>
    void OnCollisionStay2D(Collision2D collisione)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisione.gameObject.tag))
			return;
		#endregion

		Collisione2D(collisione, eventiCollisione2D.eventoCollisionStay2D, "OnCollisionStay2D");
    }

    private void OnCollisionExit2D(Collision2D collisione)
	{
		#region comparaAltrimentiInterrompi
		if (usaTag && !compareTag.listaTag.Contains(collisione.gameObject.tag))
			return;
		#endregion

		Collisione2D(collisione, eventiCollisione2D.eventoCollisionExit2D, "OnCollisionExit2D");
    }
	#endregion
	#endregion

	#region Callbacks schematizzate
	/// <summary>
	/// Shared by the three 3D collision handlers, which differ only in the event and label they
	/// pass. The same pattern holds for the 2D and trigger helpers below.
	/// </summary>
	void Collisione(Collision collisione, UnityEventCollisione evento, string messaggioDebug)
	{
		if (debugLog)
			DebugPrint(messaggioDebug + ": " + collisione.gameObject.name);
		// GetPersistentEventCount counts only listeners stored on the event in the Inspector. If
		// listeners were added only in code, Invoke is skipped.
		if (evento.GetPersistentEventCount() != 0)
			evento.Invoke(collisione);
    }

    void Collisione2D(Collision2D collisione, UnityEventCollisione2D evento, string messaggioDebug)
	{
		if (debugLog)
			DebugPrint(messaggioDebug + ": " + collisione.gameObject.name);
		if (evento.GetPersistentEventCount() != 0)
			evento.Invoke(collisione);
    }

    /// <summary>
    /// The contact object, not its GameObject, is passed to the listeners, so they receive the
    /// Collider itself.
    /// </summary>
    void Trigger(Collider collider, UnityEventTrigger evento, string messaggioDebug)
	{
		if (debugLog)
		{
			DebugPrint(messaggioDebug + ": " + collider.gameObject.name);
		}
		if (evento.GetPersistentEventCount() != 0)
			evento.Invoke(collider);
    }

    void Trigger2D(Collider2D collider, UnityEventTrigger2D evento, string messaggioDebug)
	{
		if (debugLog)
		{
			DebugPrint(messaggioDebug + ": " + collider.gameObject.name);
		}

		if (evento.GetPersistentEventCount() != 0)
			evento.Invoke(collider);
    }
	#endregion

	#region Utility
	/// <summary>
	/// Only editor
	/// </summary>
	public void DebugPrint(object log)
	{
		// The message string is already built by the caller before this check, so with debugLog
		// on, builds still pay for the concatenation.
		if (Application.isEditor)
			Debug.Log("TriggerCollisionCallback: " + log);
	}

    /// <summary>
    /// Only editor.
    /// </summary>
    void Reset ()
    {
        //If trigger don't have a component collision 
        //then Automatically add a BoxCollider component.
        if (GetComponent<Collider>() == null && GetComponent<Collider2D>() == null) {
            //If your gameobject is 3D, create 3d trigger
            if (dimensione == Dimensioni.TreDimensioni3D) {
                //Add BoxCollider to your gameobject
                gameObject.AddComponent<BoxCollider>().isTrigger = true;
                // Reached only in 3D mode on an object that had neither a Collider nor a
                // Collider2D. The new BoxCollider is made a trigger so that the OnTrigger handlers
                // fire.
                Debug.Log("Created box collider 3d");
            }
            else {
                Debug.Log("Created box collider 2d");
            }
        }
    }
	#endregion
}
