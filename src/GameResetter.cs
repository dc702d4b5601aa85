using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameResetter : Singleton<GameResetter>
{
    public GameObject canvasLoader;
    public Transizione loader;
    private Controller controller;
    /// <summary>
    /// Shown in the Inspector but not editable there. It is public so other scripts can check
    /// whether a reset is running.
    /// </summary>
    [ReadOnly]
    public bool isResettandoGioco;
    public void ResettaGioco()
    {
    }

    private IEnumerator ResettaGiocoCoroutine()
    {
        return default(IEnumerator);
    }
}
