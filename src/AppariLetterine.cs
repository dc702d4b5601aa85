using System.Collections;
using UnityEngine;

/// <summary>
/// A letter of Santa's house: it shows when drawn and goes away when taken.
/// </summary>
public class AppariLetterine : MonoBehaviour
{
    public IEnumerator Apparizione()
    {
        GetComponent<Renderer>().enabled = true;
        yield return null;
    }

    public void ScompariTutto()
    {
        GetComponent<Renderer>().enabled = false;
        gameObject.SetActive(false);
    }
}
