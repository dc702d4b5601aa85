using UnityEngine;

/// <summary>
/// Another game's top-down player controller, as the motion blur reads it: instance is the one in
/// the scene, and its grigliatore holds the velocity the player moves at.
/// </summary>
public class TopDownRigidbodyController : MonoBehaviour
{
    public static TopDownRigidbodyController instance;

    public Grigliatore grigliatore = new Grigliatore();

    void Awake()
    {
        instance = this;
    }

    [System.Serializable]
    public class Grigliatore
    {
        public Vector3 velocita;
    }
}
