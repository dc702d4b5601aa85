/*
 * Each LateUpdate moves this object toward a target's world position. It can freeze chosen axes,
 * copy the target's local rotation and hide its own renderer. With no target the renderer is
 * switched off and nothing moves.
 */
using UnityEngine;

public class Segui : MonoBehaviour {

	public Transform target;

	[Tooltip("Più sarà alto il valore e più velocemente seguirà")]
	public float velocitaFollow;

	[Tooltip("Spegne il renderer del segui")]
	public bool isShadow;

	[Tooltip("Evita che l'oggetto segua i movimenti nei vari assi")]
	public AssiBloccate bloccaAssi;

	[System.Serializable]
	public class AssiBloccate
    {
        public bool x,y,z;

        public bool IsSomethingBlocked()
        {
        	return (x||y||z);
        }
    }

    [Space]
    [Tooltip("Copia la rotazione del target")]
	public bool copiaRotazione;

	Quaternion rotazioneIniziale;

	Vector3 localOffset;
	Vector3 offset;

	bool rendererDisattivato;
	
	Transform myTrans;

	void Start ()
	{
		myTrans = transform;
	}

	void LateUpdate () {
		if(target == null)
		{
			SetRendererAttivo(false);
			return;
		}

		Vector3 destinazione = target.position;

		if(bloccaAssi.IsSomethingBlocked())
        {
        	// Blocked axes keep this object's own position.
        	localOffset = myTrans.position;
        	if(bloccaAssi.x) destinazione.x = localOffset.x;
        	if(bloccaAssi.y) destinazione.y = localOffset.y;
        	if(bloccaAssi.z) destinazione.z = localOffset.z;
        }

		// velocitaFollow is a per-frame fraction of the remaining gap: 0.1 covers a tenth each
		// frame, 1 snaps to the target and 0 stays put. The result depends on frame rate.
		Vector3 posizione = Vector3.Lerp(myTrans.position, destinazione, velocitaFollow);

		SetRendererAttivo(!isShadow);

		Posiziona(posizione);
	}

	void Posiziona(Vector3 posizione)
	{
		myTrans.position = posizione;
		if (copiaRotazione)
			myTrans.localRotation = target.localRotation;
	}

	/// <summary>
	/// Needs a Renderer on this object; disabling a renderer that is already off returns early.
	/// </summary>
	void SetRendererAttivo(bool val)
	{
		if(!val && !myTrans.GetComponent<Renderer>().enabled)
			return;

		myTrans.GetComponent<Renderer>().enabled = val;
	}
}
