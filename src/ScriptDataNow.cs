using System;
using UnityEngine;

/// <summary>
/// Keeps the date the countdown reached its end.
/// </summary>
public class ScriptDataNow : MonoBehaviour
{
    [ReadOnly]
    public string dataNow;

    public void SetDataNow()
    {
        dataNow = DateTime.Now.ToString("d/M/yyyy");
    }
}
