/// <summary>
/// Size of the Christmas cookies: it picks the materials' and meshes' folders.
/// </summary>
public enum TipoDimensione
{
	Piccolo,
	Grande
}
