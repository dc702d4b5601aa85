/*
 * Component holding one GameObject reference and exposing three public parameterless methods,
 * callable from other scripts or Unity events.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Loader : MonoBehaviour
{
	public GameObject scrittaInMezzoCinese;

	public void TogliScrittaCinese()
	{
	}

	public void MettiScrittaCinese()
	{
	}

	public void PrimaVoltaFinita()
	{
	}
}
