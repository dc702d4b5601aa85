/*
 * Serializable pair of two Color values, editable together wherever a serialized field holds one.
 */
using UnityEngine;
[System.Serializable]
public class CoppiaColore {
    public Color coloreUno;
    public Color coloreDue;
}
