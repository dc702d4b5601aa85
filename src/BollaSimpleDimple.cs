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

	/// <summary>
	/// A wrong press ends the game; a right one notifies every other bubble of the press.
	/// </summary>
	public void OnPress(Tocco tocco)
	{
		bool flag = !this.Premi(this.direzioneAttuale);
		if (flag)
		{
			MonoBehaviour.print("Ti sei distratto");
			GameManager.Instance.SconfittaSimpleDimple();
		}
		else
		{
			this.BollaPremuta();
			int num = 0;
			// The list is walked from the start up to this bubble, then from the end back down to
			// it, skipping this one both ways.
			while (num < this.contenitore.tutteLeBolle.Count && !(this.contenitore.tutteLeBolle[num] == this))
			{
				this.contenitore.tutteLeBolle[num].OnAltrePressioni(tocco, this);
				num++;
			}
			int num2 = this.contenitore.tutteLeBolle.Count - 1;
			while (num2 >= 0 && !(this.contenitore.tutteLeBolle[num2] == this))
			{
				this.contenitore.tutteLeBolle[num2].OnAltrePressioni(tocco, this);
				num2--;
			}
		}
	}

	public bool Premi(Direzione direzione)
	{
		// In the editor build every press counts as wrong.
		bool flag = Application.isEditor;
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			Direzione direzione2 = this.direzioneAttuale;
			if (direzione2 != Direzione.Up)
			{
				if (direzione2 != Direzione.Down)
				{
					bool flag2 = direzione == Direzione.Down;
					if (flag2)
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
			// A press during an animation targets weight 0, otherwise 1.
			bool flag3 = this.isAnimando;
			if (flag3)
			{
				this.valoreVoluto = 0f;
			}
			else
			{
				this.valoreVoluto = 1f;
			}
			// Any direction but Su becomes Su; Su becomes Giu.
			Direzione direzione3 = this.direzioneAttuale;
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
			LTDescr isAnimando = LeanTween.value(base.gameObject, this.valoreAttuale, this.valoreVoluto, 0.6f * this.durataAnimazioneBolla).setEase(this.curvaPremuta).setOnUpdate(delegate(float value)
			{
				this.AggiornaShape(value);
			});
			result = true;
		}
		return result;
	}

	public void BollaPremuta()
	{
		// Animates blend shape 0 to weight 2, then Reset settles it back.
		this.valoreVoluto = 2f;
		this.isAnimando = true;
		LTDescr isAnimando = LeanTween.value(base.gameObject, this.skinnedMesh.GetBlendShapeWeight(0), 2f, 0.6f).setEase(this.curvaPremuta).setOnUpdate(delegate(float value)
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
		int num = 1;
		// Searches blend shapes 1 and 2 for one named after the current direction and logs an
		// error past index 2.
		while (this.direzioneAttuale.ToString() != this.skinnedMesh.sharedMesh.GetBlendShapeName(num))
		{
			num++;
			bool flag = num > 2;
			if (flag)
			{
				Debug.LogError("Errore");
				break;
			}
		}
		this.valoreVoluto = 0f;
		this.valoreAttuale = this.skinnedMesh.GetBlendShapeWeight(0);
		this.isAnimando = true;
		// When bollaPremuta is set, only the flag is cleared and the return tween is skipped.
		bool flag2 = this.bollaPremuta;
		if (flag2)
		{
			this.bollaPremuta = false;
		}
		else
		{
			LTDescr ltdescr = LeanTween.value(base.gameObject, this.valoreAttuale, this.valoreVoluto, 0.6f * this.durataAnimazioneBolla).setEase(this.curvaPremuta).setOnUpdate(delegate(float value)
			{
				this.AggiornaShape(value);
			});
		}
	}
}
