/*
 * Passes the url field to Application.OpenURL each time ApriUrl is called.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
	public void ApriUrl()
	{
		Application.OpenURL(url);
	}

	public string url;
}
