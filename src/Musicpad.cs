using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// Music Pad
public class Musicpad : MonoBehaviour
{
	public float velocita;
	public int numeroSpartiti;
	
	[ReadOnly]
	public int spartitoCorrente;
	
	public Transform[] posizioniRighe;
	public Transform selettoreRiga;
	public AudioClip[] note;
	public Musicpad.RigaMusicPad[] righe;
	
	private float timer;
	private bool isDrawing;
	private bool isErasing;

	/// <summary>
	/// The selector steps to the next row every 1 / velocita seconds, over numeroSpartiti rows, and
	/// plays it.
	/// </summary>
	private void Update()
	{
		timer += Time.deltaTime * velocita;
		if (timer < 1f)
			return;
		timer -= 1f;
		spartitoCorrente = (spartitoCorrente + 1) % numeroSpartiti;
		selettoreRiga.position = posizioniRighe[spartitoCorrente].position;
		SuonaCanzone();
	}

	/// <summary>
	/// A press on an off block starts drawing (the blocks the finger goes over turn on), on an on
	/// block erasing (they turn off).
	/// </summary>
	public void OnPress(MusicPadBlocco blocco)
	{
		isDrawing = !blocco.attivo;
		isErasing = blocco.attivo;
		OnEnter(blocco);
	}

	public void OnRelease()
	{
		isDrawing = isErasing = false;
	}

	public void OnEnter(MusicPadBlocco blocco)
	{
		if (isDrawing && !blocco.attivo)
		{
			ImpostaBlocco(blocco, true);
			Suona(blocco);
		}
		else if (isErasing && blocco.attivo)
			ImpostaBlocco(blocco, false);
	}

	/// <summary>
	/// An on block plays the note of its column.
	/// </summary>
	public void Suona(MusicPadBlocco blocco)
	{
		if (blocco.attivo)
			AudioManager.Instance.Play(note[blocco.colonna], 1f, 0f, 1f, -1);
	}

	/// <summary>
	/// Plays the song's current step: every on block of the selector's row.
	/// </summary>
	public void SuonaCanzone()
	{
		foreach (MusicPadBlocco blocco in righe[spartitoCorrente].blocchi)
			Suona(blocco);
	}

	public void CancellaTutto()
	{
		foreach (RigaMusicPad riga in righe)
			foreach (MusicPadBlocco blocco in riga.blocchi)
				ImpostaBlocco(blocco, false);
	}

	private void ImpostaBlocco(MusicPadBlocco blocco, bool attivo)
	{
		blocco.SetAttivo(attivo);
		blocco.sprite.sprite = attivo ? blocco.spriteAttivo : blocco.spriteNonAttivo;
	}

	/// <summary>
	/// Unity does not serialize jagged arrays, so each row's blocks sit in this serializable
	/// wrapper to be editable in the Inspector.
	/// </summary>
	[Serializable]
	public class RigaMusicPad
	{
		public MusicPadBlocco[] blocchi;
	}
}
