/*
 * Sfalsa replaces timing parameters on the listed Pendolo, Scala, Rotazione, Muovi and
 * SquashStretch components with RuleOfThumb.Random applied to their current values. It runs on
 * Start or OnEnable as the flags choose, or when called directly.
 */
using UnityEngine;

public class SfalsaParametriTrasformazioneRandom : MonoBehaviour {

	public bool onStart;
	public bool onEnable;

	public Pendolo[] pendoli;
	public Scala[] scale;
	public Rotazione[] rotazioni;
	public Muovi[] muovi;
	public SquashStretch[] squashStretches;

	// Use this for initialization
	void Start () {
		if(onStart)
			Sfalsa();
	}

	void OnEnable () {
		if(onEnable)
			Sfalsa();
	}

	/// <summary>
	/// Each call feeds the previous result back in, so repeated calls compound. With both flags set
	/// it runs twice on first activation, since OnEnable precedes Start. All five arrays must be
	/// non-null.
	/// </summary>
	public void Sfalsa()
	{
		foreach(Pendolo pendolo in pendoli)
		{
			pendolo.angolo = RuleOfThumb.Random(pendolo.angolo);
			pendolo.velocita = RuleOfThumb.Random(pendolo.velocita);
		}
		foreach(Scala scala in scale)
		{
			scala.velocita = RuleOfThumb.Random(scala.velocita);
			scala.pausaTraAnimazioni = RuleOfThumb.Random(scala.pausaTraAnimazioni);
		}
		foreach(Rotazione rotazione in rotazioni)
		{
			rotazione.velocita = RuleOfThumb.Random(rotazione.velocita);
			rotazione.offsetAnimazione = RuleOfThumb.Random(rotazione.offsetAnimazione);
		}
		foreach(Muovi muovi in muovi)
		{
			muovi.velocita = RuleOfThumb.Random(muovi.velocita);
			muovi.pausaTraAnimazioni = RuleOfThumb.Random(muovi.pausaTraAnimazioni);
		}
		foreach(SquashStretch ss in squashStretches)
        {
			ss.modificatore = RuleOfThumb.Random(ss.modificatore);
			ss.stretch = RuleOfThumb.Random(ss.stretch);
			ss.pausaTraAnimazioni = RuleOfThumb.Random(ss.pausaTraAnimazioni);
			ss.velocita = RuleOfThumb.Random(ss.velocita);
        }
	}
}
