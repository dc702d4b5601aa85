/*
 * Holds inspector values: a height, a parent Transform with a top height, and an opacity range.
 * Awake and Update run no statements.
 */
using System;
using UnityEngine;

public class OmbraCradle : MonoBehaviour
{
	public float quota;

	public Transform parent;

	private Transform trans;

	private SpriteRenderer sprite;

	private float yParentIniziale;

	public float yParentMassima;

	private float distParent;

	private float yParentAttuale;

	public float opacitaMinima;

	public float opacitaMassima;

	private void Awake()
	{
	}

	private void Update()
	{
	}
}
