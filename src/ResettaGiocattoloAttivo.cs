/*
 * Reloads the current scene through SceneReloader when Resetta is called.
 */
using UnityEngine;

public class ResettaGiocattoloAttivo : MonoBehaviour
{

    public void Resetta()
    {
        SceneReloader.ReloadScene();
    }
}
