/*
 * Every frame, also in edit mode, this copies two corner transforms' local positions and this
 * object's local position, rotation and scale into five material vectors.
 */
using UnityEngine;

[ExecuteAlways]
public class ClipShaderBox : MonoBehaviour
{
    public Material materiale;
    public Transform verticeAltoDestra,verticeBassoSinistra;

    private void Update() 
    {
        materiale.SetVector("_VerticeAltoDestra",verticeAltoDestra.localPosition);
        materiale.SetVector("_VerticeBassoSinistra",verticeBassoSinistra.localPosition);
        materiale.SetVector("_PosizioneRelativaCentro",transform.localPosition);
        materiale.SetVector("_PosizioneRelativaRotazione",transform.localEulerAngles);
        materiale.SetVector("_PosizioneRelativaScala",transform.localScale);
    }
}
