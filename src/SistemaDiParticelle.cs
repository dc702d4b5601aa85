using UnityEngine;

/// <summary>
/// A particle effect with the target it plays on: the collider whose touch starts it again.
/// </summary>
public class SistemaDiParticelle : MonoBehaviour
{
    [System.Serializable]
    public class BersaglioEffetto
    {
        public Collider colliderBersaglio;
    }

    public BersaglioEffetto bersaglioEffetto;
}
