/*
 * Turns off shadows on the assigned light when DisattivaOmbre is called.
 */
using TMPro;
using UnityEngine;

public class SetShadow : MonoBehaviour
{
    public Light luce;
    
    public void DisattivaOmbre()
    {
        luce.shadows = LightShadows.None;
    }
}
