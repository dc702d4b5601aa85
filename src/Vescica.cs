using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Soft bubble driven by touch: under the finger it swells toward scalaMassima and wobbles, every
/// tempoCambioMovimento seconds toward a new direction; left, it settles back to scalaMinima.
/// </summary>
public class Vescica : MonoBehaviour {
    [ReadOnly] public float scala = 0;
    /// <summary>
    /// Scale stays between these bounds; it starts at scalaMinima.
    /// </summary>
    public float scalaMinima = 1, scalaMassima = 3;
    [ReadOnly, Header("   - CONTROLLI SCALA"), Space(7)] public bool isGonfiando = false;
    public float velocitaSgonfio = 0.01f, velocitaGonfio = 1;

    [Header("   - CONTROLLI MOVIMENTO"), Space(7)] 
    public float movimento = 1;
	public float tempoCambioMovimento = 0.2f;
    public float velocitaMovimento = 40;

    private float timerMovimento = 0;
    private Vector3 direzioneMovimento;
    
    private Vector3 direzioneIniziale;
    private Vector3 direzioneInizialeFrame = Vector3.up;
    
    private void Start(){
        scala = scalaMinima;
        direzioneIniziale = transform.up;
        direzioneMovimento = direzioneIniziale;
    }

    public void OnEnter(Tocco tocco) {
        isGonfiando = true;
    }
    
    public void OnExit(Tocco tocco) {
        isGonfiando = false;
    }

    private void Update() {
        scala = Mathf.MoveTowards(scala, isGonfiando ? scalaMassima : scalaMinima, (isGonfiando ? velocitaGonfio : velocitaSgonfio) * Time.deltaTime);
        transform.localScale = Vector3.one * scala;
        timerMovimento += Time.deltaTime;
        if (timerMovimento >= tempoCambioMovimento) {
            timerMovimento = 0;
            direzioneMovimento = isGonfiando ? (direzioneIniziale + Random.insideUnitSphere * movimento * 0.1f).normalized : direzioneIniziale;
        }
        direzioneInizialeFrame = Vector3.Lerp(direzioneInizialeFrame, direzioneMovimento, velocitaMovimento * Time.deltaTime);
        transform.up = direzioneInizialeFrame;
    }
    
}
