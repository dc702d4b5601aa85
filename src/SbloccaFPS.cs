/*
 * Caps the frame rate at maxFPS, two seconds after start or when the inspector button calls
 * ApplicaFPS.
 */
using System.Collections;
using UnityEngine;

public class SbloccaFPS : MonoBehaviour
{
    [Range(10, 3000)]
    public int maxFPS = 60;
    [SerializeField, ButtonInspector("ApplicaFPS", "Apply FPS")]
    private bool inspector_bottone_15;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        ApplicaFPS();
    }

    public void ApplicaFPS()
    {
        Application.targetFrameRate = maxFPS;
        // vSync is turned off because on desktop platforms Unity ignores targetFrameRate while
        // vSync is active.
        QualitySettings.vSyncCount = 0;
    }
}
