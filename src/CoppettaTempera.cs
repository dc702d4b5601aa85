/*
 * A paint cup that hands its colour to the coloring book controller. A press with no tool selected
 * colours from the cup. Otherwise, and only for a fully opaque colour, a press arms the spreading
 * material and a release clears it together with the tool.
 */
using UnityEngine;

public class CoppettaTempera : MonoBehaviour
{
    [ReadOnly]
    public Color colore;
    [Header("Componenti")]
    public ControllerColoringBook controller;
    public Transform tempera;
    public MeshRenderer temperaMesh;

    bool isPressing;

    public void ColoraContenuto(Color colore)
    {
        this.colore = colore;
        float temp = GetComponent<RealTimeColorSensor>().temperatura;
        SpriteRenderer temperaRenderer = controller.materialeStendere.GetComponent<SpriteRenderer>();
        Color c = colore;
        // Alpha falls as temperature rises: temperature 0 gives 0.7, 0.5 gives 0.45 and 1 gives
        // 0.2. The stored colore keeps its own alpha.
        c.a = 0.2f + (1-temp)* 0.5f;
        temperaRenderer.color = c;
    }
    public void OnTap(Tocco tocco)
    {
        if (tocco.tipoTocco == Tocco.TipoTocco.Press && controller.strumento == null)
        {
            controller.ColoraSinistroPiuDestroColoring(transform, 0f, colore);
            return;
        }
        // This check sits after the no-tool press, so that press works with any alpha.
        if (colore.a < 1)
        {
            return;
        }

        if (tocco.tipoTocco == Tocco.TipoTocco.Press && controller.materialeStendere==null)
        {
            controller.StartPupillaMuovt();
            controller.materialeStendere = controller.materialeAppenaSpruzzo;
            isPressing = true;
            return;
        }
        if (tocco.tipoTocco == Tocco.TipoTocco.Release)
        {
            controller.StopPupillaMuovt();
            controller.materialeStendere = null;
            controller.strumento = null;
            isPressing = false;
            return;
        }


    }
}
