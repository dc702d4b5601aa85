using UnityEngine;

public class SchemaViti : MonoBehaviour
{
	private void PrendiViti()
	{
		this.listaViti = base.gameObject.GetComponentsInChildren<Vite>(true);
		for (int i = 0; i < this.listaViti.Length; i++)
		{
			// Every entry gets its own Vite component from this object's hierarchy, and indice is set to
			// its position in the list.
			this.listaViti[i].indice = i;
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
