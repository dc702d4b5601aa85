/*
 * Component whose only state is the public isPieno flag, false by default.
 */
using UnityEngine;

public class SlotBento : MonoBehaviour {
    public bool isPieno;
}
