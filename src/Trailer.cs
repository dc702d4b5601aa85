/*
 * Opens linkForChina through UiManager when the system language is Simplified Chinese, and opens
 * linkYoutube for any other language.
 */
using UnityEngine;

public class Trailer : MonoBehaviour
{
	public string linkYoutube;
	public string linkForChina;

	public void ApriUrl()
	{
		UiManager instance = UiManager.Instance;
		if (Application.systemLanguage != SystemLanguage.ChineseSimplified)
		{
			instance.ApriUrl(this.linkYoutube);
		}
		else
		{
			instance.ApriUrl(this.linkForChina);
		}
	}
}
