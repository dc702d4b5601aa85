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
    /// <summary>
    /// The burst takes a random pair of colours, its particles starting between the two.
    /// </summary>
    private void CambiaColore()
    {
        if (!moduloOttenuto)
            PrendiModuloMain();
        CoppiaColore coppia = colori[UnityEngine.Random.Range(0, colori.Length)];
        moduloMain.startColor = new ParticleSystem.MinMaxGradient(coppia.coloreA, coppia.coloreB);
    }

    private void PrendiModuloMain()
    {
        moduloMain = particella.main;
        moduloOttenuto = true;
    }

    private void PlaySound()
    {
        suono.PlayOneShot(suonoScoppio);
    }

    /// <summary>
    /// A firework goes off each time the pool activates it: new colours, the burst and its bang.
    /// </summary>
    private void OnEnable()
    {
        CambiaColore();
        particella.Play();
        PlaySound();
    }
}
