using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Runs in edit mode as well, so its serialized lists can change outside Play mode.
/// </summary>
[ExecuteInEditMode]
public class SelettoreElementi : MonoBehaviour
{
	/// <summary>
	/// Serializable so each entry's icon, colour and press event can be edited in the Inspector.
	/// </summary>
	[Serializable]
	public class ElementoSelettore
	{
		// Fields
		public Sprite icona;
		public Color colore;
		public UnityEvent callbackPremuto;
	}

	// Fields
	public bool onStart;
	public bool seguiTarget;
	/// <summary>
	/// Target is only editable while seguiTarget is enabled.
	/// </summary>
	[EnableIf]
	public RectTransform target;
	public float gapTraElementi;
	public float offsetIniziale;
	public GameObject prefabElemento;
	public RectTransform sfondoSelettore;
	public Transizione transizione;
	[ReadOnly]
	public bool isAperto;
	/// <summary>
	/// These serialized booleans back Inspector buttons; the first two are enabled only in Play
	/// mode.
	/// </summary>
	[SerializeField]
	[EnableInPlayMode]
	[ButtonInspector]
	private bool inspector_bottone_33;
	[SerializeField]
	[EnableInPlayMode]
	[ButtonInspector]
	private bool inspector_bottone_32;
	[SerializeField]
	[SpaceStackable]
	private bool inspector_spaceAttribute_33;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_30;
	[SerializeField]
	[ButtonInspector]
	private bool inspector_bottone_31;
	/// <summary>
	/// Configured entries, kept separate from the instantiated objects listed below.
	/// </summary>
	public List<SelettoreElementi.ElementoSelettore> listaElementiSelettore;
	public List<GameObject> listaElementiIstanziati;
	/// <summary>
	/// The button that opens the selector, coloured with the choice made.
	/// </summary>
	public UnityEngine.UI.Image bottoneColorato;
	/// <summary>
	/// Whether every selector's elements answer; a toy turns it off while one of its tools is in
	/// use and back on with the next touch.
	/// </summary>
	public static bool AttivaTutti = true;

	/// <summary>
	/// Opens the selector if closed, closes it if open, through its transition.
	/// </summary>
	public void Toggle()
	{
		isAperto = !isAperto;
		if (isAperto)
			transizione.Appari();
		else
			transizione.Scompari(false);
	}
}
