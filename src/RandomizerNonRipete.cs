using UnityEngine;

/// <summary>
/// Picks random indices without repeating the last one (the coloured pencils' box schemes).
/// </summary>
public class RandomizerNonRipete
{
	private readonly int numero;
	private int ultimo = -1;

	public RandomizerNonRipete(int numero)
	{
		this.numero = numero;
	}

	/// <summary> Un indice a caso sotto numero, mai l'ultimo dato (se ce n'è più di uno) </summary>
	public int Prossimo()
	{
		int indice = Random.Range(0, numero);
		if (numero > 1 && indice == ultimo)
			indice = (indice + Random.Range(1, numero)) % numero;
		return ultimo = indice;
	}
}
