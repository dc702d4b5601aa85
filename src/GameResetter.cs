/*
 * Reloads the scene behind a loader transition; isResettandoGioco stays true from the start until
 * the loader has gone again, so overlapping resets are refused.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameResetter : Singleton<GameResetter>
{
    public GameObject canvasLoader;
    public Transizione loader;
    private CalveNor.TwoPlayers.Controller controller;
    [ReadOnly]
    public bool isResettandoGioco;
    public void ResettaGioco()
    {
        // A call made while a reset is running is ignored.
        if (isResettandoGioco) return;
        StartCoroutine(ResettaGiocoCoroutine());
    }

    /// <summary>
    /// Covers the game with the loader, reloads the scene, then uncovers it.
    /// </summary>
    private IEnumerator ResettaGiocoCoroutine()
    {
        isResettandoGioco = true;
        canvasLoader.SetActive(true);
        // The scene is reloaded only after loader.AppearCo has run, so the reload happens under
        // the loader.
        yield return loader.AppearCo();
        SceneReloader.ReloadScene();
        yield return null;
        yield return loader.DisappearCo();
        canvasLoader.SetActive(false);
        isResettandoGioco = false;
    }
}
