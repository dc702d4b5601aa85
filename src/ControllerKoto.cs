/*
 * Moves the camera away from its start position opposite to the acceleration passed to OnUpdate,
 * doubled: an input of (0.1, 0, 0) gives an offset of (-0.2, 0, 0).
 */
using IK;
using UnityEngine;

   public class ControllerKoto : MonoBehaviour
  {
    [Header("Risorse")]
    public Transform telecamera;

    private Vector3 posizioneTelecameraIniziale;

    void Start()
    {
      posizioneTelecameraIniziale = telecamera.transform.position;
    }

    public void OnUpdate(Vector3 accelerazione)
    {
      telecamera.transform.position = posizioneTelecameraIniziale + (-accelerazione * 2); 
    }
  }
