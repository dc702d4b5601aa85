/*
 * Sets the hardware cursor to a texture whose hotspot sits offsetDaTopLeftCorner pixels from its
 * top-left corner, optionally on Start.
 */
using UnityEngine;

public class SetCursoreMouse : MonoBehaviour {

	public bool onStart;
	public Texture2D immagineCursore;
	public CursorMode modalitaCursore = CursorMode.Auto;
	public Vector2 offsetDaTopLeftCorner;
	// Use this for initialization
	void Start ()
	{
		if(onStart)
			SetCursore();
	}

	public void SetCursore() {
		Cursor.SetCursor(immagineCursore,offsetDaTopLeftCorner,modalitaCursore);
	}
}
