using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The path part of a Tween, played by the ping-pong ball: curve keeps the curves queued so far,
/// and each curve, relative to the point where the object starts it, takes durataSingoloPasso
/// eased by curvaAnimazione.
/// </summary>
public partial class Tween {
	public List<CurvaBezier> curve = new List<CurvaBezier>();
	public float durataSingoloPasso;

	private CurvaBezier curvaInCorso;
	private Vector3 origineCurva;

	/// <summary>
	/// Queues curva, if there is one.
	/// </summary>
	public void Add(ref CurvaBezier curva) {
		if (curva != null)
			curve.Add(curva);
	}

	/// <summary>
	/// Queues curva and holds the object still for durata before the next step.
	/// </summary>
	public void Add(CurvaBezier curva, float durata) {
		curve.Add(curva);
		delay = durata;
		delayTrascorso = 0f;
	}

	/// <summary>
	/// Ends the step in progress: the next curve starts from where the object is then.
	/// </summary>
	public void Prossimo() {
		curvaInCorso = null;
	}

	/// <summary>
	/// The step in progress starts again from where the object is now.
	/// </summary>
	public void ManigliaLanciando() {
		origineCurva = transform.position;
		tempoTrascorso = 0f;
	}

	/// <summary>
	/// Advances the step by deltaTime along curva (a new curva starts a new step) and returns the
	/// object's position on it; at the end of the step it stays at the curve's end.
	/// </summary>
	public Vector3 Avanza(CurvaBezier curva, float deltaTime) {
		if (curva != curvaInCorso) {
			curvaInCorso = curva;
			ManigliaLanciando();
		}
		if (delayTrascorso < delay) {
			delayTrascorso += deltaTime;
			return transform.position;
		}
		tempoTrascorso += deltaTime;
		float t = durataSingoloPasso > 0f ? Mathf.Clamp01(tempoTrascorso / durataSingoloPasso) : 1f;
		return origineCurva + curva.GetPosizione(curvaAnimazione != null ? curvaAnimazione.Evaluate(t) : t);
	}
}
