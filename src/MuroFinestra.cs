using UnityEngine;

public class MuroFinestra : MonoBehaviour
{
	[Header("Impostazioni:")]
	public float velocitaAperturaTende = 10;
	public GameObject vetroSporco;
	public Transform tenda_R;
	public Transform tenda_L;
	public Transform posizioneInizialeTenda_R;
	public Transform posizioneInizialeTenda_L;
	public Transform posizioneFinaleTenda_R;
	public Transform posizioneFinaleTenda_L;
	public AudioClip[] suoniTende;
	[Header("Finestra:")]
	/// <summary>
	/// Where the car cleaner's glass sits on this window.
	/// </summary>
	public Transform vetroPosizione;
	/// <summary>
	/// How far the house moves, in its own axes, to bring the next window in front of the camera.
	/// </summary>
	public Vector3 offsetSpostamento;
	/// <summary>
	/// Whether the window's glass is clean: the car cleaner's ControllaSeFinito sets it from the wiped share.
	/// </summary>
	public bool finestraPulita;
	[SerializeField][ButtonInspector("ApriTende")][EnableInPlayMode] private bool inspector_bottone_20;
	[SerializeField][ButtonInspector("ChiudiTende")] private bool inspector_bottone_21;
	[SerializeField][ButtonInspector("CompariTende")] private bool inspector_bottone_22;
	public void ApriTendeIstantaneo()
	{
		tenda_R.position = posizioneFinaleTenda_R.position;
		tenda_L.position = posizioneFinaleTenda_L.position;
	}
	public void ChiudiTendeIstantaneo()
	{
		tenda_R.position = posizioneInizialeTenda_R.position;
		tenda_L.position = posizioneInizialeTenda_L.position;
	}
	/// <summary>
	/// Dresses the window for its next round: curtains closed and the dirty glass back.
	/// </summary>
	public void rigiembraFinestra()
	{
		ChiudiTendeIstantaneo();
		if (vetroSporco != null)
			vetroSporco.SetActive(true);
	}
	public void CompariTende()
	{
		if (vetroSporco != null)
			vetroSporco.SetActive(false);
	}
	public void ApriTende(float velocita)
	{
		// Only tweens on this object are cancelled; tweens already running on the curtain objects
		// keep going.
		StopAllCoroutines();
		LeanTween.cancel(gameObject);
		LeanTween.move(tenda_R.gameObject, posizioneFinaleTenda_R.position, 1f).
		setOnComplete(()=>
		{
			// Once open, the right curtain moves back to its start after a five-second delay.
			LeanTween.move(tenda_R.gameObject, posizioneInizialeTenda_R.position, 1f).setDelay(5f);
		});
		if (posizioneFinaleTenda_L != null)
			LeanTween.move(tenda_L.gameObject, posizioneFinaleTenda_L.position, 1f).delay = 0.2f;

		// This tween is only a timer of (11 - velocita) * 8 seconds, e.g. 8 s at velocita 10,
		// followed by a fade of half that length.
		LeanTween.value(gameObject, 0, 1, (11f - velocita) * 8).setOnComplete(() =>
		{
			if (vetroSporco != null)
				vetroSporco.SetActive(false);
			LeanTween.value(vetroSporco, 1, 0, (11f - velocita) * 4).setOnUpdate((float value) =>
			 {
				 // The fade changes only the alpha of the first material.
				 Material mat = vetroSporco.GetComponent<MeshRenderer>().materials[0];
				 mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, value);

			 });
		});
		AudioManager.Instance.Play(suoniTende);
	}
}
