/// <summary>
/// Random position regions: inside a box, or inside or on a sphere.
/// </summary>
public enum TipoPosizioneRandom
{
	InsideBox,
	InsideSphere,
	OnSphere
}
