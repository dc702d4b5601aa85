using UnityEngine;

//Le attribuisco di essere visibile in editor perchè volevo che il riflesso appaia anche in editor e non solo in runtime
[ExecuteAlways]
public class RiflessoPietra : MonoBehaviour
{
    public bool attivo = true;

    [Header("References")]
    public Transform pietra;
    public Transform riflesso;
    public MeshRenderer riflessoRenderer;

    //Dico che la pietra in riflesso deve muoversi come il suo transform del parent
    private void LateUpdate()
    {
        if (attivo)
        {
            // Copies the local position each frame after other updates, so the reflection matches
            // where the stone ended up.
            riflesso.localPosition = pietra.localPosition;
        }

    }
}
