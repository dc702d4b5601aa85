/*
 * Unity component holding one DynamicBoneCollider reference set in the inspector, with no
 * behaviour.
 */
using UnityEngine;

public class AmbientazioneMocio : MonoBehaviour {
    public DynamicBoneCollider colliderOssa;
}
