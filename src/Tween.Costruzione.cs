using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// How LorrariaTween builds a Tween: Instanzia registers it, an Inizializza overload picks the type
/// from the values given, and the Imposta methods say which property of the object it drives.
/// LorrariaTween's Update then advances it each frame through AggiornaTween.
/// </summary>
public partial class Tween {
	public int indiceListaTween;

	private string nomeMetodoCallBack;

	public static Tween Instanzia() {
		Tween tween = new Tween { lorrariaTween = LorrariaTween.instance, eliminaOnComplete = true };
		tween.id = tween.lorrariaTween.tweenGenerati;
		tween.tempoCreazione = Time.time;
		tween.lorrariaTween.AggiungiTween(tween);
		return tween;
	}

	private Tween Inizializza(GameObject gameObject, TipoTween tipoTween, float tempo) {
		this.gameObject = gameObject;
		transform = gameObject.transform;
		this.tipoTween = tipoTween;
		this.tempo = tempo;
		return this;
	}

	public Tween Inizializza(GameObject gameObject, Action metodoDaInvocare, float delay) {
		delayedCall = metodoDaInvocare;
		return Inizializza(gameObject, TipoTween.DelayedCall, delay);
	}

	public Tween Inizializza(GameObject gameObject, float valoreIniziale, float valoreDaRaggiungere, float tempo, bool alfa = false) {
		valoreFloatIniziale = valoreIniziale;
		valoreFloatDaRaggiungere = valoreDaRaggiungere;
		if (alfa) {
			elementoGrafico = new ElementoGrafico { gameObject = gameObject };
			elementoGrafico.AggiornaComponenti();
		}
		return Inizializza(gameObject, alfa ? TipoTween.Alfa : TipoTween.ValoreFloat, tempo);
	}

	public Tween Inizializza(GameObject gameObject, Vector3 valoreIniziale, Vector3 valoreDaRaggiungere, float tempo) {
		valoreVector3Iniziale = valoreIniziale;
		valoreVector3DaRaggiungere = valoreDaRaggiungere;
		return Inizializza(gameObject, TipoTween.ValoreVector3, tempo);
	}

	public Tween Inizializza(GameObject gameObject, Vector2 valoreIniziale, Vector2 valoreDaRaggiungere, float tempo) {
		valoreVector2Iniziale = valoreIniziale;
		valoreVector2DaRaggiungere = valoreDaRaggiungere;
		return Inizializza(gameObject, TipoTween.ValoreVector2, tempo);
	}

	public Tween Inizializza(GameObject gameObject, Color valoreIniziale, Color valoreDaRaggiungere, float tempo) {
		valoreColoreIniziale = valoreIniziale;
		valoreColoreDaRaggiungere = valoreDaRaggiungere;
		elementoGrafico = new ElementoGrafico { gameObject = gameObject };
		elementoGrafico.AggiornaComponenti();
		return Inizializza(gameObject, TipoTween.Colore, tempo);
	}

	public Tween Inizializza(GameObject gameObject, Quaternion valoreIniziale, Quaternion valoreDaRaggiungere, float tempo) {
		valoreQuaternioneIniziale = valoreIniziale;
		valoreQuaternioneDaRaggiungere = valoreDaRaggiungere;
		return Inizializza(gameObject, TipoTween.Ruota, tempo);
	}

	/// <summary>
	/// Moves the object along the curve, from its start to its end point.
	/// </summary>
	public Tween Inizializza(GameObject gameObject, CurvaBezier curvaBezier, Vector3 valoreDaRaggiungere, float tempo) {
		curvaBezierMovimento = curvaBezier;
		valoreVector3DaRaggiungere = curvaBezier.puntoFinale;
		return Inizializza(gameObject, TipoTween.ValoreVector3, tempo);
	}

	/// <summary>
	/// The camera's field of view follows curvaFov between fovIniziale (at 0) and fovFinale (at 1).
	/// </summary>
	public Tween Inizializza(GameObject gameObject, Vector3 valoreIniziale, Vector3 valoreDaRaggiungere, float tempo, float fovIniziale, float fovFinale, AnimationCurve curvaFov, bool usaTempoNonScalato) {
		Camera telecamera = gameObject.GetComponent<Camera>();
		usaUnscaledTimeScale = usaTempoNonScalato;
		curvaAnimazione = curvaFov;
		Inizializza(gameObject, fovIniziale, fovFinale, tempo);
		valoreFloatDaRaggiungere = fovFinale;
		return SetOnUpdate((float fov) => telecamera.fieldOfView = fov);
	}

	/// <summary>
	/// The transform property a Vector3 tween drives: localPosition, localScale or localEulerAngles.
	/// </summary>
	public Tween ImpostaProprietaVector3(string nomeProprieta) {
		switch (nomeProprieta) {
			case "localPosition": tipoTween = TipoTween.Muovi; localCoordinate = true; break;
			case "localScale": tipoTween = TipoTween.Scala; break;
			case "localEulerAngles": return Inizializza(gameObject, Quaternion.Euler(valoreVector3Iniziale), Quaternion.Euler(valoreVector3DaRaggiungere), tempo).ImpostaProprietaQuaternion("localRotation");
		}
		return this;
	}

	public Tween ImpostaProprietaQuaternion(string nomeProprieta) {
		tipoTween = TipoTween.Ruota;
		localCoordinate = nomeProprieta == "localRotation";
		return this;
	}

	/// <summary>
	/// Only that axis of a move follows the tween.
	/// </summary>
	public Tween ImpostaAsseVector3Interessato(LorrariaTween.AssiVector3 asse) {
		muoviX = asse == LorrariaTween.AssiVector3.X;
		muoviY = asse == LorrariaTween.AssiVector3.Y;
		muoviZ = asse == LorrariaTween.AssiVector3.Z;
		return this;
	}

	/// <summary>
	/// Rotations turn the short way round, so there is no direction to set.
	/// </summary>
	public Tween DirezioneVector3ImpostazioneAutomatica(LorrariaTween.AssiVector3 asse) {
		return this;
	}

	public Tween ImpostaScalaIniziale(Vector3 scalaIniziale) {
		valoreVector3Iniziale = scalaIniziale;
		return this;
	}

	public Tween ImpostaProprietaColore(string nomeProprietaColore) {
		this.nomeProprietaColore = nomeProprietaColore;
		return this;
	}

	/// <summary>
	/// The material property a colour tween writes colour indice to: the material's _Color when no
	/// property was named (LorrariaTween.Colore), else the named property followed by the index.
	/// </summary>
	private string ProprietaColore(int indice) {
		return string.IsNullOrEmpty(nomeProprietaColore) ? "_Color" : nomeProprietaColore + indice;
	}

	/// <summary>
	/// The method of that name is called on the object (SendMessage) when the tween completes.
	/// </summary>
	public Tween ImpostaNomeMetodoCallBack(string nomeMetodo) {
		nomeMetodoCallBack = nomeMetodo;
		return SetOnComplete(() => gameObject.SendMessage(nomeMetodoCallBack, SendMessageOptions.DontRequireReceiver));
	}

	/// <summary>
	/// One frame of the tween, unless it is paused; a tween marked for deletion leaves the list.
	/// </summary>
	public void AggiornaTween(float deltaTime) {
		if (!inPausa && !prontoPerEssereEliminato)
			Update();
		if (prontoPerEssereEliminato)
			lorrariaTween.RimuoviTween(this);
	}

	public bool Attivo() {
		return !prontoPerEssereEliminato && !completato;
	}

	public bool Attivo(TipoTween tipoTween) {
		return Attivo() && this.tipoTween == tipoTween;
	}

	public TipoTween GetTipoTween() {
		return tipoTween;
	}

	public void Elimina() {
		Cancella();
		Cancellato();
	}

	public static Tween[] GetTween(Transform transform) {
		return LorrariaTween.instance.TweenSuGameObject(transform.gameObject).ToArray();
	}
}
