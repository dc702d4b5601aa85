using System;
using UnityEngine;

public class FuocoArtificiale : MonoBehaviour
{
    /// <summary>
    /// Serializable so the colour pairs can be edited as an array in the Inspector. Each entry
    /// holds two colours.
    /// </summary>
    [Serializable]
    public struct CoppiaColore
    {
        public Color coloreA;
        public Color coloreB;
    }

    public CoppiaColore[] colori;
    public ParticleSystem particella;
    private ParticleSystem.MainModule moduloMain;
    /// <summary>
    /// MainModule is a struct, so a copy is kept in moduloMain and this flag records whether it has
    /// been fetched.
    /// </summary>
    private bool moduloOttenuto;
    public AudioClip suonoScoppio;
    public AudioSource suono;
    private void CambiaColore()
    {
    }

    private void PrendiModuloMain()
    {
    }

    private void PlaySound()
    {
    }

    private void OnEnable()
    {
    }
}
