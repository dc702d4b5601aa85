using UnityEngine;
using System.Collections;

/*
  Riferimenti:
	https://forum.unity.com/threads/scripting-api-documentation-typo-handheld-vibrate-is-described-for-iphone.399730/
	https://developer.android.com/reference/android/os/Vibrator.html
	https://inspiry.io/ways-to-vibrate-mobile-device-in-unity/

*/


/*
 * Vibration manager Singleton Monobehaviour che permette di centralizzare tutti gli effetti haptic delle piattaforme mobile (ios vibration, android vibration, etc).
 * Pattern di vibrazione configurabili, attivabili e disattivabili in base al contesto in cui si trova l'utente.
 * 
 */
public class VibrationManager : SingletonIstanziabile<VibrationManager>
{
    public bool vibrazioneAttiva;
    public bool debugAttivo;
    bool isVibrating;
	public bool IsVibrating() { return isVibrating; }

	public void Vibra(long millisecondi, bool waitForComplete = true, long millisecondiDiPausa = 0)
	{
		if (vibrazioneAttiva)
		{
#if UNITY_IOS
			Handheld.Vibrate();
#elif UNITY_ANDROID
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaObject vibrator = activity.Call<AndroidJavaObject>("getSystemService", "vibrator"))
			{
				if (debugAttivo)
				{
					Debug.Log("Vibrazione avviata");
				}
				if(waitForComplete)
				{
					if (millisecondiDiPausa == 0)
					{
						#region vibrazione singola
						vibrator.Call("vibrate", millisecondi); //durata della vibrazione in ms
						#endregion
					}
					else
					{
						#region pattern di vibrazione
						long[] lista = new long[] { millisecondi, millisecondiDiPausa, millisecondi, millisecondiDiPausa, millisecondi, millisecondiDiPausa, millisecondi, millisecondiDiPausa, millisecondi, millisecondiDiPausa };
						vibrator.Call("vibrate", lista, -1); //durata della vibrazione in ms
						#endregion
					}
				}
				else
				{
					vibrator.Call("vibrate", millisecondi);
					StartCoroutine(CoroutineVibrazioneInCorso(millisecondi));
				}

			}
#endif
		}
	}

	public void VibraLight(bool waitForComplete = true, long millisecondiDiPausa = 0)
	{
		Vibra(50, waitForComplete, millisecondiDiPausa);
	}
	public void VibraMedium(bool waitForComplete = true, long millisecondiDiPausa = 0)
	{
		Vibra(100, waitForComplete, millisecondiDiPausa);
	}
	public void VibraHeavy(bool waitForComplete = true, long millisecondiDiPausa = 0)
	{
		Vibra(200, waitForComplete, millisecondiDiPausa);
	}

	public void SetVibrazioneAttiva(bool valore)
	{
		vibrazioneAttiva = valore;
	}

	IEnumerator CoroutineVibrazioneInCorso(long millisecondi)
	{
		isVibrating = true;
		yield return new WaitForSeconds(millisecondi / 1000f);
		isVibrating = false;
	}

	
}
