using UnityEngine;

public class SchemaViti : MonoBehaviour
{
	private void PrendiViti()
	{
		for (int i = 0; i < this.listaViti.Length; i++)
		{
			// Every entry gets the same Vite component from this object, and indice grows by i on
			// each call.
			this.listaViti[i] = base.gameObject.GetComponent<Vite>();
			this.listaViti[i].indice += i;
		}
	}

	public void Nascondi()
	{
		for (int i = 0; i < this.listaViti.Length; i++)
		{
			this.listaViti[i].Nascondi();
		}
	}

	public void Imposta()
	{
		for (int i = 0; i < this.listaViti.Length; i++)
		{
			// Groups screws in fives: indices 0 to 4 pass 0 and 5 to 9 pass 1.
			this.listaViti[i].IndicePresente(i / 5);
		}
	}

	public Vite[] listaViti;

	[SerializeField]
	[ButtonInspector(10, "PRENDI TUTTE LE VITI", "PrendiViti")]
	private bool inspector_bottone_10;
}
