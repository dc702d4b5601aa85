/*
 * On a 2D trigger entry, marks slot indice as arrived in CameraMonete, has that script refresh
 * itself, and calls StaticValues.SuonaSuoneria twice, once with indice and once with 17 and 0.25.
 */
using UnityEngine;

public class TriggerMonete : MonoBehaviour
{
	public int indice;
	public CameraMonete scriptMonete;

	private void OnTriggerEnter2D(Collider2D col)
	{
		this.scriptMonete.merdeArrivati[this.indice] = true;
		this.scriptMonete.Aggiorna();
		StaticValues.SuonaSuoneria(this.indice);
		StaticValues.SuonaSuoneria(17, 0.25f);
	}
}
