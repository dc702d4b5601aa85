/*
 * Inspector attribute carrying one integer field, livelloIndentazione; it defines no behaviour of
 * its own.
 */
using UnityEngine;
using NaughtyAttributes;

public class LineHorizontal : PropertyAttribute
{
    public int livelloIndentazione;
}
