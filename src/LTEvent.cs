/*
 * Plain class pairing an integer id with a data object of any type.
 */
using UnityEngine;
public class LTEvent {
    public int id;
    public System.Object data;
}
