/*
 * Holds a set of 2D rigidbodies and a single gravity value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GestoreBamboo : MonoBehaviour
{
	public Rigidbody2D[] canne;
	public float gravita;
}
