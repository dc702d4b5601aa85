/*
 * Hides the finger hint once the idle timer passes sogliaIdle seconds; NascondiTutorial hides it
 * at once, while MostraTutorial shows it again and restarts the timer from zero.
 */
using UnityEngine;
using IK;

  public class ControllerKalimba : MonoBehaviour
  {
    public SpriteRenderer dito;
    public float sogliaIdle = 5f;

    private float timerIdle;
    private bool nascosto;

    void Update()
    {
      timerIdle += Time.deltaTime;
      if (timerIdle > sogliaIdle && !nascosto)
      {
        nascosto = true;
      }
      // The finger hint shows while the tutorial is not hidden.
      dito.enabled = !nascosto;
    }
    public void NascondiTutorial()
    {
      nascosto = true;
    }
    public void MostraTutorial()
    {
      nascosto = false;
      timerIdle = 0;
    }
  }
