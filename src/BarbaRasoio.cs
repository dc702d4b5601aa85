/*
 * When the blade's trigger meets an object tagged Barba, that object goes to
 * controllerBarba.RadiBarba; any exception thrown on the way is caught and only logged.
 */
using System;
using UnityEngine;

public class BarbaRasoio : MonoBehaviour
{
    private void OnTriggerEnter(Collider oggettoToccato)
    {
        try
        {
            var metodo = new Action(
                () =>
                {
                    if (oggettoToccato.tag == "Barba")
                    {
                        this.controllerBarba.RadiBarba(oggettoToccato.gameObject);
                    }
                });
            metodo();
        }
        catch
        {
            Debug.Log("Error, BarbaRasoio, NO 'Barba' in this object");
        }
    }

    public ControllerBarba controllerBarba;
}
