using System;
using UnityEngine;
[Serializable]
public class ParametriAnimazione
{
	public float delay;
	public float durata;
	public AnimationCurve curva;
	public float DurataComplessiva()
	{
		// For example, a delay of 0.5 and a length of 1.2 give a total of 1.7.
		return durata + delay;
	}
}
