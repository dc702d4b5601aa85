using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity stores each lingua, testo and resize entry in the Inspector.
/// </summary>
[Serializable]
public class Traduzione
{
	public SystemLanguage lingua;

	[TextArea]
	public string testo;

	public int resize;
}
