using System;
using UnityEngine;

/// <summary>
/// Shows days left until this year's 25 December, using the device's local date.
/// </summary>
public class CalendarioNatalizio : MonoBehaviour
{
	private void Start()
	{
		DateTime now = DateTime.Now;
		DateTime d = new DateTime(now.Year, 12, 25);
		// Counted from midnight today, so the time of day doesn't change the result.
		int num = (d - now.Date).Days;
		// After Christmas the count is negative until the year changes.
		if (num < 0)
		{
			this.oggettoNatale.SetActive(false);
			this.oggettoNonNatale.SetActive(true);
			this.scrittaGiorniRimasti.text = "MISSED !";
			return;
		}
		if (num == 0)
		{
			this.oggettoNatale.SetActive(true);
			this.oggettoNonNatale.SetActive(false);
			// num is always 0 here, so the text contains that 0.
			this.scrittaGiorniRimasti.text = string.Concat(new object[]
			{
				"Buon ",
				num,
				" Giorni !"
			});
			return;
		}
		this.oggettoNatale.SetActive(false);
		this.oggettoNonNatale.SetActive(true);
		// One day before shows the Eve greeting.
		this.scrittaGiorniRimasti.text = ((num == 1) ? ("Buona Vigilia") : (num + " GIORNI"));
	}

	public TextMesh scrittaGiorniRimasti;

	public GameObject oggettoNatale;

	public GameObject oggettoNonNatale;
}
