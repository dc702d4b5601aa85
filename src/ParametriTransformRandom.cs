/// <summary>
/// Stores settings for a transform's position, rotation and scale: for each of the three, one
/// toggle per axis paired with a Vector2 interval, plus flags for acting on start or on enable and
/// for local space. The private serialized bools are never read here; they exist only to carry the
/// spacing, header and button attributes that lay out the inspector.
/// </summary>
public class ParametriTransformRandom : UnityEngine.MonoBehaviour
{
	// Fields
	public bool onStart;
	public bool onEnable;
	[UnityEngine.Tooltip("true = local")]
	public bool usaPosizioneLocale;
	[SpaceStackable]
	[UnityEngine.SerializeField]
	private bool inspector_spaceAttribute_21;
	[HeaderStackable("Posizione")]
	[UnityEngine.SerializeField]
	private bool inspector_header_19;
	/// <summary>
	/// Each axis toggle in this group pairs by name with the Vector2 interval of the same axis
	/// declared below it.
	/// </summary>
	[ToggleSinistra]
	public bool posizioneX;
	[ToggleSinistra]
	public bool posizioneY;
	[ToggleSinistra]
	public bool posizioneZ;
	[EnableIf]
	public UnityEngine.Vector2 intervalloPosizioneX;
	[EnableIf]
	public UnityEngine.Vector2 intervalloPosizioneY;
	[EnableIf]
	public UnityEngine.Vector2 intervalloPosizioneZ;
	[SpaceStackable]
	[UnityEngine.SerializeField]
	private bool inspector_spaceAttribute_28;
	[HeaderStackable("Rotazione")]
	[UnityEngine.SerializeField]
	private bool inspector_header_1239;
	[ToggleSinistra]
	public bool rotazioneX;
	[ToggleSinistra]
	public bool rotazioneY;
	[ToggleSinistra]
	public bool rotazioneZ;
	[EnableIf]
	public UnityEngine.Vector2 intervalloRotazioneX;
	[EnableIf]
	public UnityEngine.Vector2 intervalloRotazioneY;
	[EnableIf]
	public UnityEngine.Vector2 intervalloRotazioneZ;
	[SpaceStackable]
	[UnityEngine.SerializeField]
	private bool inspector_spaceAttribute_228;
	[HeaderStackable("Scala")]
	[UnityEngine.SerializeField]
	private bool inspector_header_14239;
	[ToggleSinistra]
	public bool scalaX;
	[ToggleSinistra]
	public bool scalaY;
	[ToggleSinistra]
	public bool scalaZ;
	[EnableIf]
	public UnityEngine.Vector2 intervalloScalaX;
	[EnableIf]
	public UnityEngine.Vector2 intervalloScalaY;
	[EnableIf]
	public UnityEngine.Vector2 intervalloScalaZ;
	[SpaceStackable]
	[UnityEngine.SerializeField]
	private bool inspector_spaceAttribute_72;
	/// <summary>
	/// This is the backing field of an inspector button, marked for play mode; its attributes
	/// matter, not its value.
	/// </summary>
	[EnableInPlayMode]
	[ButtonInspector]
	[UnityEngine.SerializeField]
	private bool inspector_bottone_59;
}
