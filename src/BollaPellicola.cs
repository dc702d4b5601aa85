/*
 * Shows and hides one bubble of a film-style transition owned by TransizionePellicola. Appari
 * records the film's starting local position on its first call. When the transition is already
 * shown and not inverted, it cascades to the later bubbles of transizione.bolle. It then animates
 * the material's Clip_Position and moves the film: down by rows, or sideways to x = -1 for the
 * bubble whose name holds the bubble count. Scompari runs the reverse moves, with the bubble named
 * with "1" sliding sideways. Every move ends by setting Clip_Position back to 1.
 */
using System;
using UnityEngine;

public class BollaPellicola : MonoBehaviour
{
	public TransizionePellicola transizione;

	public bool apparsa;

	private bool inizializzata;

	private Vector3 posizioneIniziale;

	private void Inizializza()
	{
		this.posizioneIniziale = this.transizione.bollaPellicola.localPosition;
	}

	public void Appari()
	{
		if (!this.inizializzata)
		{
			this.Inizializza();
			this.inizializzata = true;
		}
		if (this.transizione.apparsa && this.transizione.materialePellicola.GetFloat("Invert") == 0f)
		{
			this.transizione.AppariPellicola();
			int indiceBolla = this.transizione.bolle.IndexOf(this);
			for (int i = 0; i < this.transizione.bolle.Count; i++)
			{
				// Only bubbles after this one in the list are shown, and none when this is the
				// last.
				if (i > indiceBolla && indiceBolla != this.transizione.bolle.Count - 1)
				{
					this.transizione.bolle[i].Appari();
				}
			}
		}
		// The sound and the position reset happen only on a bubble's first appearance.
		if (!this.apparsa)
		{
			this.transizione.bollaPellicola.localPosition = this.posizioneIniziale;
			AudioManager.Instance.Play(this.transizione.suono, volume: 1f);
		}
		this.apparsa = true;
		this.transizione.apparsa = true;
		// The second-to-last child's colour, made opaque, is copied onto child 0; Scompari copies
		// it with alpha 0.
		Color color = base.transform.GetChild(base.transform.childCount - 2).GetComponent<SpriteRenderer>().color;
		color.a = 1f;
		base.transform.GetChild(0).GetComponent<SpriteRenderer>().color = color;
		LTDescr ltdescr = LeanTween.value(1f, -2f, this.transizione.TEMPO_TRANSIZIONE).setOnUpdate(delegate(float value)
		{
			this.transizione.materialePellicola.SetFloat("Clip_Position", value);
		});
		Debug.LogWarning("posizione minima");
		ltdescr.setEase(this.transizione.easingTransizione);
		if (!this.gameObject.name.Contains(this.transizione.bolle.Count.ToString()))
		{
			// Moves down one ALTEZZA_PELLICOLA per sibling position: sibling index 1 with height 2
			// lowers the film by 4.
			LTDescr ltdescr2 = LeanTween.moveLocalY(this.transizione.bollaPellicola.gameObject, this.transizione.bollaPellicola.position.y - (float)(1 * (base.transform.GetSiblingIndex() + 1)) * this.transizione.ALTEZZA_PELLICOLA, this.transizione.TEMPO_TRANSIZIONE * 1.1f);
			ltdescr2.setEase(this.transizione.easingTransizione);
			ltdescr2.setOnComplete(delegate()
			{
				this.transizione.materialePellicola.SetFloat("Clip_Position", 1f);
			});
		}
		else
		{
			float xIniziale = this.transizione.bollaPellicola.localPosition.x;
			// Tweens an offset from 0 to -1 - x, so the film ends at local x -1; from x 0.5 the
			// offset runs to -1.5.
			LTDescr ltdescr3 = LeanTween.value(base.gameObject, 0f, -1f - this.transizione.bollaPellicola.localPosition.x, this.transizione.TEMPO_TRANSIZIONE * 1.1f);
			ltdescr3.setOnUpdate(delegate(float value)
			{
				this.transizione.bollaPellicola.localPosition = new Vector3(xIniziale + value, this.transizione.bollaPellicola.localPosition.y, this.transizione.bollaPellicola.localPosition.z);
			});
			ltdescr3.setEase(LeanTweenType.easeInOutSine);
			ltdescr3.setOnComplete(delegate()
			{
				this.transizione.materialePellicola.SetFloat("Clip_Position", 1f);
			});
		}
	}

	public void Scompari()
	{
		this.transizione.materialePellicola.SetFloat("Clip_Position", 1f);
		Color color = base.transform.GetChild(base.transform.childCount - 2).GetComponent<SpriteRenderer>().color;
		color.a = 0f;
		base.transform.GetChild(0).GetComponent<SpriteRenderer>().color = color;
		if (!base.gameObject.name.Contains("1"))
		{
			// Raises the film by one row.
			LTDescr ltdescr = LeanTween.moveLocalY(this.transizione.bollaPellicola.gameObject, this.transizione.bollaPellicola.localPosition.y + this.transizione.ALTEZZA_PELLICOLA, this.transizione.TEMPO_TRANSIZIONE * 1.1f);
			ltdescr.setEase(this.transizione.easingTransizione);
			ltdescr.setOnComplete(delegate()
			{
				this.transizione.materialePellicola.SetFloat("Clip_Position", 1f);
			});
			return;
		}
		AudioManager.Instance.Play(this.transizione.suono, volume: 1f);
		float xIniziale = this.transizione.bollaPellicola.localPosition.x;
		LTDescr ltdescr2 = LeanTween.value(base.gameObject, 0f, -1f - this.transizione.bollaPellicola.localPosition.x, this.transizione.TEMPO_TRANSIZIONE * 1.1f);
		ltdescr2.setOnUpdate(delegate(float value)
		{
			this.transizione.bollaPellicola.localPosition = new Vector3(xIniziale + value, this.transizione.bollaPellicola.localPosition.y, this.transizione.bollaPellicola.localPosition.z);
		});
		ltdescr2.setEase(LeanTweenType.easeInOutSine);
		ltdescr2.setOnComplete(delegate()
		{
			this.transizione.materialePellicola.SetFloat("Clip_Position", 1f);
		});
	}
}
