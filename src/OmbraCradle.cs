using Il2CppDummyDll;
using System;
using UnityEngine;

/// <summary>
/// Shadow whose opacity is kept between opacitaMinima and opacitaMassima, both Inspector sliders;
/// yParentMassima sets the upper bound of the parent's tracked height.
/// </summary>
public class OmbraCradle : MonoBehaviour
{
	[FieldOffset(Offset = "0x18")]
	public float quota;

	[FieldOffset(Offset = "0x20")]
	public Transform parent;

	[FieldOffset(Offset = "0x28")]
	private Transform trans;

	[FieldOffset(Offset = "0x30")]
	private SpriteRenderer sprite;

	[FieldOffset(Offset = "0x38")]
	private float yParentIniziale;

	[FieldOffset(Offset = "0x3C")]
	public float yParentMassima;

	[FieldOffset(Offset = "0x40")]
	private float distParent;

	[FieldOffset(Offset = "0x44")]
	private float yParentAttuale;

	[FieldOffset(Offset = "0x48")]
	[Attribute(Name = "RangeAttribute", RVA = "0x5C2AEC", Offset = "0x5C2AEC")]
	public float opacitaMinima;

	[FieldOffset(Offset = "0x4C")]
	[Attribute(Name = "RangeAttribute", RVA = "0x5C2B04", Offset = "0x5C2B04")]
	public float opacitaMassima;

	private void Awake()
	{
	}

	private void Update()
	{
	}
}
