/*
 * At Start, counts whole days from today's date to the target day of the current year and updates
 * a TextMesh and two objects. Past that day it shows a missed message with the non-holiday object,
 * and on the day it shows the holiday object. Before it, one day left gives a greeting and more
 * days give the count followed by GIORNI.
 */
using System;
using UnityEngine;

public class CalendarioNatalizio : MonoBehaviour
{
	private void Start()
	{
		DateTime now = DateTime.Now;
		DateTime natale = new DateTime(now.Year, 12, 25);
		int giorniRimasti = (natale - now.Date).Days;
		if (giorniRimasti < 0)
		{
			this.oggettoNatale.SetActive(false);
			this.oggettoNonNatale.SetActive(true);
			this.scrittaGiorniRimasti.text = "MISSED !";
			return;
		}
		if (giorniRimasti == 0)
		{
			this.oggettoNatale.SetActive(true);
			this.oggettoNonNatale.SetActive(false);
			// giorniRimasti is always 0 here, so the text contains that 0.
			this.scrittaGiorniRimasti.text = string.Concat(new object[]
			{
				"Buon ",
				giorniRimasti,
				" Giorni !"
			});
			return;
		}
		this.oggettoNatale.SetActive(false);
		this.oggettoNonNatale.SetActive(true);
		this.scrittaGiorniRimasti.text = ((giorniRimasti == 1) ? ("Buona Vigilia") : (giorniRimasti + " GIORNI"));
	}

	public TextMesh scrittaGiorniRimasti;

	public GameObject oggettoNatale;

	public GameObject oggettoNonNatale;
}
