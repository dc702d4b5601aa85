/*
 * Ten values; casting to int gives position = 0 up to color = 9.
 */
using UnityEngine;
public enum LeanProp {
    position,
    localPosition,
    x,
    y,
    z,
    localX,
    localY,
    localZ,
    scale,
    color
}
