/*
 * Sets Unity's fixed physics step, Time.fixedDeltaTime, from timeStep at Start when onStart is
 * set, or when a method is called.
 */
using UnityEngine;

public class SetPhysicsTimestep : MonoBehaviour
{
    public bool onStart = false;
    public float timeStep = 0.001f;
    // Start is called before the first frame update
    void Start()
    {
        if (onStart) Time.fixedDeltaTime = timeStep;
    }

    public void SetTimestep()
    {
        Time.fixedDeltaTime = timeStep;
    }
    public void ImpostaTimestep(float timeStep)
    {
        Time.fixedDeltaTime = timeStep;
    }
}
