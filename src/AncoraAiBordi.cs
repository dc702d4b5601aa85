using UnityEngine;

/// <summary>
/// Also runs in the editor, so objects move while the scene is being edited.
/// </summary>
[ExecuteInEditMode]
public class AncoraAiBordi : MonoBehaviour {
	public Camera telecamera;
	[Header("Generale"), Space] public bool onStart;
	/// <summary>
	/// Receives this transform after each placement.
	/// </summary>
	[Tooltip("Callback chiamata col transform su cui è stata posizionata")] public UnityEventTransform callbackPosizionato;
	[Header("onUpdate")] public bool onUpdate;
	[Header("Bordi"), Label] public bool up;
	[Label] public bool down;
	[Label] public bool right;
	[Label] public bool left;
	/// <summary>
	/// Added to the edge position that is computed.
	/// </summary>
	[Header("offset")] public Vector3 offset;
	/// <summary>
	/// Each flag fixes that axis to the given coordinate instead of the computed one.
	/// </summary>
	[Header("Sovrascrittura coordinate")] public bool sovrascriviX;
	[EnableIf("sovrascriviX")] public float coordinataX;
	public bool sovrascriviY;
	[EnableIf("sovrascriviY")] public float coordinataY;
	public bool sovrascriviZ;
	[EnableIf("sovrascriviZ")] public float coordinataZ;
	
	void Awake () {}

	//Se lo script è su onUpdate, mette sul bordo oppure resetta a zero la posizione
	void Update () {}

	//Posiziona l'oggetto ai bordi dello schermo. Se viene richiamata più volte in sequenza, potrebbero avere problemi degli oggetti.
	public void Posiziona () {}

	void Reset() {}
}
