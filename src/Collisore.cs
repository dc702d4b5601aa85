/*
 * Unity component whose only content is one TipoCollisore value set in the inspector.
 */
using UnityEngine;
public class Collisore : MonoBehaviour {

    public TipoCollisore tipoCollisore;

}
