/*
 * Serializable localized text entry: a SystemLanguage, multi-line testo edited in a TextArea, and
 * an integer resize value.
 */
using System;
using UnityEngine;

[Serializable]
public class Traduzione
{
	public SystemLanguage lingua;

	[TextArea]
	public string testo;

	public int resize;

	public Traduzione()
	{
	}

	public Traduzione(SystemLanguage lingua, int resize, string testo)
	{
		this.lingua = lingua;
		this.resize = resize;
		this.testo = testo;
	}
}
