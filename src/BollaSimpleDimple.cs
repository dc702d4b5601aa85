/*
 * Animates one dimple of a pop-it board through blend shape 0 of its skinned mesh with LeanTween.
 * A press first goes through Premi, which plays a sound, flips direzioneAttuale and starts a
 * tween. Failure counts as a defeat. Success runs BollaPremuta to push the weight to 2 and tells
 * the other bubbles of the container. When that push ends, Reset springs the weight back to 0
 * unless another press arrived meanwhile.
 */
using System;
using UnityEngine;

public partial class BollaSimpleDimple : MonoBehaviour
{
	public Direzione direzioneAttuale;

	public float durataAnimazioneBolla;

	public AnimationCurve curvaPremuta;

	public SkinnedMeshRenderer skinnedMesh;

	public ContenitoreSimpleDimple contenitore;

	private bool isAnimando;

	private float valoreVoluto;

	private float valoreAttuale;

	private bool bollaPremuta;

	/// <summary>
	/// Another bubble of the board was pressed: this one, if still animating, keeps its shape
	/// instead of springing back.
	/// </summary>
	public void OnAltrePressioni(Tocco tocco, BollaSimpleDimple premuta)
	{
		if (this.isAnimando)
		{
			this.bollaPremuta = true;
		}
	}

	public void OnPress(Tocco tocco)
	{
		if (!this.Premi(this.direzioneAttuale))
		{
			MonoBehaviour.print("Ti sei distratto");
			GameManager.Instance.SconfittaSimpleDimple();
		}
		else
		{
			this.BollaPremuta();
			int indiceAvanti = 0;
			// The forward loop reaches the bubbles before this one and the backward loop those
			// after it, so each other bubble is told once.
			while (indiceAvanti < this.contenitore.tutteLeBolle.Count && !(this.contenitore.tutteLeBolle[indiceAvanti] == this))
			{
				this.contenitore.tutteLeBolle[indiceAvanti].OnAltrePressioni(tocco, this);
				indiceAvanti++;
			}
			int indiceIndietro = this.contenitore.tutteLeBolle.Count - 1;
			while (indiceIndietro >= 0 && !(this.contenitore.tutteLeBolle[indiceIndietro] == this))
			{
				this.contenitore.tutteLeBolle[indiceIndietro].OnAltrePressioni(tocco, this);
				indiceIndietro--;
			}
		}
	}

	public bool Premi(Direzione direzione)
	{
		bool result;
		// Inside the editor Premi always fails, so OnPress reports a defeat there.
		if (Application.isEditor)
		{
			result = false;
		}
		else
		{
			Direzione direzione2 = this.direzioneAttuale;
			// Up plays suoni[0] or suoni[1], Down plays suoni[3], and any other direction picks by
			// the argument.
			if (direzione2 != Direzione.Up)
			{
				if (direzione2 != Direzione.Down)
				{
					if (direzione == Direzione.Down)
					{
						AudioManager.Instance.Play(GameManager.Instance.suoni[UnityEngine.Random.Range(0, 2)], UnityEngine.Random.Range(1.5f, 1.75f));
					}
					else
					{
						AudioManager.Instance.Play(GameManager.Instance.suoni[3], UnityEngine.Random.Range(1.5f, 1.75f));
					}
				}
				else
				{
					AudioManager.Instance.Play(GameManager.Instance.suoni[3], UnityEngine.Random.Range(1.5f, 1.75f));
				}
			}
			else
			{
				AudioManager.Instance.Play(GameManager.Instance.suoni[UnityEngine.Random.Range(0, 2)], UnityEngine.Random.Range(1.5f, 1.75f));
			}
			// A press during an animation targets weight 0 instead of 1.
			if (this.isAnimando)
			{
				this.valoreVoluto = 0f;
			}
			else
			{
				this.valoreVoluto = 1f;
			}
			Direzione direzione3 = this.direzioneAttuale;
			// Up becomes Down; every other direction becomes Up.
			if (direzione3 != Direzione.Up)
			{
				if (direzione3 != Direzione.Down)
				{
					this.direzioneAttuale = Direzione.Up;
				}
				else
				{
					this.direzioneAttuale = Direzione.Up;
				}
			}
			else
			{
				this.direzioneAttuale = Direzione.Down;
			}
			this.valoreAttuale = this.skinnedMesh.GetBlendShapeWeight(0);
			this.isAnimando = true;
			LeanTween.value(base.gameObject, this.valoreAttuale, this.valoreVoluto, 0.6f * this.durataAnimazioneBolla).setEase(this.curvaPremuta).setOnUpdate(delegate(float value)
			{
				this.AggiornaShape(value);
			});
			result = true;
		}
		return result;
	}

	public void BollaPremuta()
	{
		this.valoreVoluto = 2f;
		this.isAnimando = true;
		LeanTween.value(base.gameObject, this.skinnedMesh.GetBlendShapeWeight(0), 2f, 0.6f).setEase(this.curvaPremuta).setOnUpdate(delegate(float value)
		{
			this.AggiornaShape(value);
		}).setOnComplete(delegate()
		{
			this.Reset();
			this.isAnimando = false;
		});
	}

	public void AggiornaShape(float valore)
	{
		this.skinnedMesh.SetBlendShapeWeight(0, valore);
	}

	private void Reset()
	{
		int indiceShape = 1;
		// Looks for shape 1 or 2 named after direzioneAttuale; past index 2 it logs an error and
		// stops.
		while (this.direzioneAttuale.ToString() != this.skinnedMesh.sharedMesh.GetBlendShapeName(indiceShape))
		{
			indiceShape++;
			if (indiceShape > 2)
			{
				Debug.LogError("Errore");
				break;
			}
		}
		this.valoreVoluto = 0f;
		this.valoreAttuale = this.skinnedMesh.GetBlendShapeWeight(0);
		this.isAnimando = true;
		// A press on another bubble during the animation leaves the weight where it is, once; the
		// flag is consumed here.
		if (this.bollaPremuta)
		{
			this.bollaPremuta = false;
		}
		else
		{
			LeanTween.value(base.gameObject, this.valoreAttuale, this.valoreVoluto, 0.6f * this.durataAnimazioneBolla).setEase(this.curvaPremuta).setOnUpdate(delegate(float value)
			{
				this.AggiornaShape(value);
			});
		}
	}
}
