using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class ParametriAnimazione
{
	public float delay;
	public float durata;
	public AnimationCurve curva;
	/// <summary>
	/// The value a Bottone's element goes to in this phase: scale, world position or euler angles;
	/// coloreAnimazione for its colour.
	/// </summary>
	public Vector3 valoreAnimazione;
	public Color coloreAnimazione = Color.white;
	/// <summary>
	/// Reaches the value at once instead of over durata.
	/// </summary>
	public bool istantaneo;

	/// <summary>
	/// Bottone's phases: take the graphic to this phase's value after delay, over durata along curva
	/// (at once if istantaneo), replacing the graphic's running tween of the same kind.
	/// </summary>
	public void AnimaScala(MonoBehaviour chi, Graphic graphic) => Avvia(graphic, "scala", graphic.transform.DOScale(valoreAnimazione, istantaneo ? 0f : durata));

	public void AnimaMovimento(MonoBehaviour chi, Graphic graphic) => Avvia(graphic, "movimento", graphic.transform.DOMove(valoreAnimazione, istantaneo ? 0f : durata));

	public void AnimaRotazione(MonoBehaviour chi, Graphic graphic) => Avvia(graphic, "rotazione", graphic.transform.DOLocalRotate(valoreAnimazione, istantaneo ? 0f : durata));

	public void AnimaColore(MonoBehaviour chi, Graphic graphic)
	{
		Color partenza = graphic.color;
		Avvia(graphic, "colore", DOTween.To(t => graphic.color = Color.LerpUnclamped(partenza, coloreAnimazione, t), 0f, 1f, istantaneo ? 0f : durata));
	}

	void Avvia(Graphic graphic, string tipo, Tweener tween)
	{
		string id = tipo + graphic.GetInstanceID();
		DOTween.Kill(id);
		tween.SetId(id).SetDelay(istantaneo ? 0f : delay);
		if (curva != null && curva.length > 1) tween.SetEase(curva);
	}
	public float DurataComplessiva()
	{
		// For example, a delay of 0.5 and a length of 1.2 give a total of 1.7.
		return durata + delay;
	}
}
