using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Soft bubble driven by touch; the touch handlers and per-frame update have empty bodies here, so
/// the scale and movement fields take effect only through the Inspector.
/// </summary>
public class Vescica : MonoBehaviour {
    [ReadOnly] public float scala = 0;
    /// <summary>
    /// Scale is meant to stay between these bounds; scala starts at 0, below scalaMinima, until
    /// something sets it.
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
       
    }

    public void OnEnter(Tocco tocco) {
    }
    
    public void OnExit(Tocco tocco) {
    }

    private void Update() {

    }
    
}
