/*
 * Holds a grid row, column and on/off flag; an inspector button toggles the flag, and Suona calls
 * the given Musicpad's SuonaCanzone only while set.
 */
using UnityEngine;

public class MusicPadBlocco : MonoBehaviour
{
	public int riga;
	public int colonna;
	public bool attivo;
	public SpriteRenderer sprite;

	public Sprite spriteNonAttivo;
	public Sprite spriteAttivo;
	[ButtonInspector("CambiaStato")][SerializeField] private bool inspector_bottone_17;

	private void CambiaStato()
	{
		attivo = !attivo;
	}
	public void SetAttivo(bool valore)
	{
		attivo = valore;
	}
	public void Suona(Musicpad scriptMusicPad)
	{
		if (attivo)
			scriptMusicPad.SuonaCanzone();
	}
}
