/*
 * Moves the object each frame by vettoreMovimento times velocita times a per-frame step held in
 * tempo. With no targets the step is the frame time. With both targets set, the step follows the
 * drop of an easing curve, or the object waits out a pause when the curve has no keys. Each leg
 * ends by firing callbackAnimazione and swapping the two target transforms.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class MuoviNuovo : MonoBehaviour
{
	public Vector3 vettoreMovimento = Vector3.one;
	public float velocita = 10;
	public bool timeIndipendent;
	public AnimationCurve curva;
	[Header("Durante l'animazione, aggiorna le posizioni.")]
	[Tooltip("Se e' vero, aggiona le posizioni quando clicchi il tasto 'Muovi' durante l'animazione. La pausa e l'easing smettono di funzionare se e' vero questo bool")]
	public bool aggiornaPosizioni;
	public Transform posizioneFinale;
	public Transform posizioneInizialeTrans;
	public UnityEvent callbackAnimazione;
	private float tempo;
	private Transform trans;
	private Vector3 posizioneIniziale;
	private Vector3 posizioneFinaleVettore;
	/// <summary>
	/// Parameter fed to curva.Evaluate; reset to 0 at each swap.
	/// </summary>
	float t;
	private float tempoPausa;
	/// <summary>
	/// Curve values this frame and last frame; their difference is the curve step.
	/// </summary>
	float currentKeyframe;
	float oldKeyframe;
	// Start is called before the first frame update
	void Start()
	{
		// vettoreMovimento takes the start transform's world position, so the end point below is
		// the local start plus that position.
		if (posizioneInizialeTrans)
			vettoreMovimento = posizioneInizialeTrans.position;
		posizioneIniziale = transform.localPosition;
		posizioneFinaleVettore = transform.localPosition + vettoreMovimento;


		if (posizioneFinale && posizioneInizialeTrans && curva.keys.Length > 0)
		{
			currentKeyframe = curva.keys.Length - 1;
			oldKeyframe = curva.keys.Length - 1;
		}
		trans = transform;
	}

	// Update is called once per frame
	void Update()
	{
		if (!trans)
			trans = transform;


		// Read every frame, so moving the target or swapping targets changes where the
		// aggiornaPosizioni snap lands.
		if (posizioneFinale)
			posizioneFinaleVettore = posizioneFinale.localPosition;
		tempo = Time.deltaTime;
		if (!timeIndipendent)
		{
			#region Gestione Easing Curve & velocita
			if (posizioneFinale && posizioneInizialeTrans && curva.keys.Length > 0)
			{
				// Easing Curve distanza in base alla velocita

				float distanza = curva.keys[curva.keys.Length - 1].time;
				float tempoNecessarioPerRaggiungereDistanza = distanza / velocita;
				// Travel time 2.1 maps to speed 0 and 1.0 to speed 2. For example, last key time
				// 10 and velocita 10 give speed 2, so t grows by 0.1 per second and a leg lasts 10
				// seconds.
				float velocitaEasing =Mathf.LerpUnclamped(0.00f, 2.0f, (tempoNecessarioPerRaggiungereDistanza - 2.1f) / (1.0f - 2.1f));
				t += Time.deltaTime * velocitaEasing * 0.05f;
				currentKeyframe = curva.Evaluate(t);
				// While the curve is flat or falling and t is at most 1, the step is that drop:
				// zero or negative.
				if (currentKeyframe <= oldKeyframe && t <= 1)
					tempo = currentKeyframe - oldKeyframe;
				else
				{
					tempo = 0;
					callbackAnimazione.Invoke();
					// When the last sample was zero, the callback fires but the targets are not
					// swapped and t is not reset.
					if(oldKeyframe != 0.0f)
					{
						if (aggiornaPosizioni)
						{
							trans.localPosition = posizioneFinaleVettore;
							posizioneInizialeTrans.localPosition = posizioneIniziale;
						}
						(posizioneInizialeTrans, posizioneFinale) = (posizioneFinale, posizioneInizialeTrans);
						t = 0;
					}
				}
				oldKeyframe = currentKeyframe;
			}
			else if (posizioneFinale && posizioneInizialeTrans && curva.keys.Length == 0)
			{
				// With velocita 10 the object stays still for one second, then moves one frame's
				// worth on the frame the total passes 0.1.
				tempoPausa += tempo/velocita;
				if (tempoPausa <= 0.1f)
					tempo = 0;
				else
				{
					if (aggiornaPosizioni)
					{
						trans.localPosition = posizioneFinaleVettore;
						posizioneInizialeTrans.localPosition = posizioneIniziale;
					}
					callbackAnimazione.Invoke();
					(posizioneInizialeTrans, posizioneFinale) = (posizioneFinale, posizioneInizialeTrans);
					tempoPausa = 0;
				}
			}
			#endregion
		}
		else
		{
			#region Gestione Easing Curve & velocita
			if (posizioneFinale &&  posizioneInizialeTrans && curva.keys.Length > 0)
			{
				// Easing Curve distanza in base alla velocita

				float distanza = curva.keys[curva.keys.Length - 1].time;
				float tempoNecessarioPerRaggiungereDistanza = distanza / velocita;
				float velocitaEasing = Mathf.LerpUnclamped(0.00f, 2.0f, (tempoNecessarioPerRaggiungereDistanza - 2.1f) / (1.0f - 2.1f));
				t += Time.deltaTime * velocitaEasing * 0.05f;
				currentKeyframe = curva.Evaluate(t);
				if (currentKeyframe <= oldKeyframe && t <= 1)
					tempo = currentKeyframe - oldKeyframe;
				else
				{
					tempo = 0;
					callbackAnimazione.Invoke();
					if(oldKeyframe != 0.0f)
					{
						if (aggiornaPosizioni)
						{
							trans.localPosition = posizioneFinaleVettore;
							posizioneInizialeTrans.localPosition = posizioneIniziale;
						}
						(posizioneInizialeTrans, posizioneFinale) = (posizioneFinale, posizioneInizialeTrans);
						t = 0;
					}
				}
				oldKeyframe = currentKeyframe;
			}
			else if (posizioneFinale && posizioneInizialeTrans && curva.keys.Length == 0)
			{
				tempoPausa += tempo/velocita;
				if (tempoPausa <= 0.1f)
					tempo = 0;
				else
				{
					if (aggiornaPosizioni)
					{
						trans.localPosition = posizioneFinaleVettore;
						posizioneInizialeTrans.localPosition = posizioneIniziale;
					}
					callbackAnimazione.Invoke();
					(posizioneInizialeTrans, posizioneFinale) = (posizioneFinale, posizioneInizialeTrans);
					tempoPausa = 0;
				}
			}
			#endregion
		}


		// Dividing by deltaTime makes the step a per-frame amount: with no targets, tempo equals
		// deltaTime, so each frame moves velocita times vettoreMovimento. The check avoids
		// dividing by zero.
		if (timeIndipendent && Time.deltaTime > 0f)
			trans.localPosition += vettoreMovimento * (velocita * tempo / Time.deltaTime);
		else
			trans.localPosition += vettoreMovimento * (velocita * tempo);
	}
	/// <summary>
	/// Snaps to the target transform's current local position, unlike Update's cached vector.
	/// </summary>
	private void AggiornaPosizioni()
	{
		if (aggiornaPosizioni)
		{
			trans.localPosition = posizioneFinale.localPosition;
			posizioneInizialeTrans.localPosition = posizioneIniziale;
		}
	}
	private void Reset()
	{
		velocita = 10;
		timeIndipendent = true;
		// Clamp holds the end key values when t leaves the keys' time range.
		curva = new AnimationCurve();
		curva.preWrapMode = WrapMode.Clamp;
		curva.postWrapMode = WrapMode.Clamp;
	}
}
