/*
 * Serializable store product entry: id, Unity Purchasing type, price text and a UnityEvent
 * callbackSuccesso.
 */
using System;
using UnityEngine.Events;
using UnityEngine.Purchasing;

[Serializable]
public class ProdottoIAP
{
	public string id;

	public ProductType tipoProdotto;

	public string prezzo;

	public UnityEvent callbackSuccesso;
}
