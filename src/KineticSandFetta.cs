/*
 * Unity component holding two GameObject references, crestaDavanti and crestaDietro, with no
 * behaviour.
 */
using UnityEngine;
public class KineticSandFetta : MonoBehaviour {

    public GameObject crestaDavanti;
    public GameObject crestaDietro;

}
