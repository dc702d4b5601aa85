/*
 * MonoBehaviour exposing one public SpriteRenderer field, rink, for Inspector assignment.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AdattaOrtographicSize : MonoBehaviour
{
	public SpriteRenderer rink;
}
