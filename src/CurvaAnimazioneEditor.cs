/// <summary>
/// Holds an AnimationCurve beside a serializable array of read-only keyframe snapshots, two
/// serialized Inspector flags and a curve-type choice; its methods have no statements, so these
/// fields change only through Unity serialization or other code.
/// </summary>
public class CurvaAnimazioneEditor : UnityEngine.MonoBehaviour {
	public UnityEngine.AnimationCurve curva; // 0x18
	public CurvaAnimazioneEditor.KeyframeDebug[] keyframesCurva; // 0x20
	[UnityEngine.SerializeField]
	private bool inspector_bottone_11; // 0x28
	[UnityEngine.SerializeField]
	private bool inspector_bottone_50; // 0x29
	public TipoCurvaAnimazione curvaAnimazione; // 0x2C

	private void Stampa() { }
	private void AggiornaListaKeyframe() { }
	private void OnValidate() { }
	private void Reset() { }
	public void CaricaCurva() { }

	/// <summary>
	/// Serializable so Unity stores and shows the array; fields mirror Keyframe's time, value,
	/// tangents, weights and weighted mode.
	/// </summary>
	[System.Serializable]
	public class KeyframeDebug {
		[ReadOnly]
		public float time; // 0x10
		[ReadOnly]
		public float value; // 0x14
		[ReadOnly]
		public float inTangent; // 0x18
		[ReadOnly]
		public float outTangent; // 0x1C
		[ReadOnly]
		public float inWeight; // 0x20
		[ReadOnly]
		public float outWeight; // 0x24
		[ReadOnly]
		public UnityEngine.WeightedMode weightedMode; // 0x28
	}
}
