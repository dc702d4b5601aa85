// Stand-in for Dynamic Bone's DynamicBone component (with the members the game's version adds): plain state, no bone simulation.
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
    public float m_UpdateRate = 60f;
    public float m_Weight = 1f;
    public float force;

    // Set by the game's version of the simulation; nothing simulates here, so only a test or the game changes them.
    public bool illecco;
    public Behaviour man;
    public GameObject particleToSpawn;
    public bool objectToSpawnCreated;

    public void SetWeight(float w) => m_Weight = w;
    public void SetForce(float f) => force = f;
    public void ResetSecondo() => illecco = false;
}
