/*
 * A UI Graphic that draws nothing: OnPopulateMesh adds no vertices, and the dirty overrides
 * request no rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class NonDrawingImage : Graphic
{
	public override void SetMaterialDirty() { }

	public override void SetVerticesDirty() { }

	protected override void OnPopulateMesh(VertexHelper vh) { }
}
