/*
 * Copies the inspector's radius and falloff into the dissolve material's shader properties every
 * frame, in edit mode too, and again whenever either value is edited.
 */
using UnityEngine;

[ExecuteAlways]
public class FaderDissolveShader : MonoBehaviour
{

    public Material materialeDissolve;

    [Range(0, 1)]
    public float raggio;
    [Range(0, 0.5f)]
    public float falloff;
    private void Update()
    {
        materialeDissolve.SetFloat("_Radius", raggio);
        materialeDissolve.SetFloat("_Falloff", falloff);
    }

    private void OnValidate()
    {
        materialeDissolve.SetFloat("_Radius", raggio);
        materialeDissolve.SetFloat("_Falloff", falloff);
    }

    void OnDrawGizmosSelected()
    {
    }

}
