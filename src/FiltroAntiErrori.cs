/*
 * Marked to run in edit mode as well as play mode; it holds one Controller reference and defines
 * no methods.
 */
using UnityEngine;
[ExecuteInEditMode]
public class FiltroAntiErrori : MonoBehaviour {

    public CalveNor.TwoPlayers.Controller controller;

}
