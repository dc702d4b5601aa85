/*
 * Starts as a coroutine, waits one second, then gives the assigned UI button selection focus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrimoTocco : MonoBehaviour
{
    public Button button;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);

        button.Select();
    }
}
