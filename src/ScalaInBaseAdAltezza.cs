/*
 * Each LateUpdate reads the object's world position on the chosen axis and rewrites the local
 * scale for every interval whose [coordinataA, coordinataB) range contains it. Intervals are
 * applied in list order, so where ranges overlap the last matching one wins. Asse.nessuno reads as
 * 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScalaInBaseAdAltezza : MonoBehaviour {

	[Header("Asse (si prende la coordinata globale)")]
	public Asse asse;

	[Reordable]
	public List<IntervalloScala> intervalli;

	[SerializeField]
	[ButtonInspector]
	bool inspector_bottone_29;

	[SerializeField]
	[ReadOnly]
	float coordinataAttuale;

	Vector3 scalaIniziale;
	Transform myTransform;

	[System.Serializable]
	public class IntervalloScala
	{
		public float coordinataA;
		public float scalaA;
		[Space]
		public float coordinataB;
		public float scalaB;
		[Space]
		public AnimationCurve curvaScala;
		public EventoWrappedFloat eventoOnUpdate;
	}

	void Start ()
	{
		myTransform = transform;
		scalaIniziale = myTransform.localScale;
	}
	void LateUpdate () {
		coordinataAttuale = PrendiCoordinata();
		
		if(intervalli.Count == 0)
			return;

		foreach(IntervalloScala intervallo in intervalli)
		{
			if(coordinataAttuale < intervallo.coordinataB && coordinataAttuale >= intervallo.coordinataA)
			{
				// A curve with two or more keys sets a uniform scale straight from the raw
				// coordinate. That scale replaces the initial scale, and the event is skipped.
				if(intervallo.curvaScala.length > 1)
					myTransform.localScale = Vector3.one * intervallo.curvaScala.Evaluate(coordinataAttuale);
				else
				{
					// Example: A 0, B 10, scalaA 0 and scalaB 1 at coordinate 2.5 give t 0.25, so
					// an initial scale of (1,1,1) becomes (1.25,1.25,1.25). An interval with A
					// equal to B never matches.
					float t = (coordinataAttuale - intervallo.coordinataA) / (intervallo.coordinataB - intervallo.coordinataA);
					float valoreScala = Mathf.Lerp(intervallo.scalaA,intervallo.scalaB,t);
					myTransform.localScale = scalaIniziale + (Vector3.one * valoreScala);
					intervallo.eventoOnUpdate.Invoke(valoreScala);
				}
			}
		}
	}

	float PrendiCoordinata()
	{
		switch(asse)
		{
			case Asse.nessuno:
			return 0;
			case Asse.X:
			return transform.position.x;
			case Asse.Y:
			return transform.position.y;
			case Asse.Z:
			return transform.position.z;
		}
		return 0;
	}
	void Reset ()
	{
	}
	void AggiungiElemento()
	{
		intervalli.Add(new IntervalloScala());
	}
}
