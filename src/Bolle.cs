/*
 * Unity component holding an inspector-assigned material and a GameObject array, with no
 * behaviour.
 */
using UnityEngine;
public class Bolle : MonoBehaviour {

    public Material materialeBolle;
    public GameObject[] bolle;
}
