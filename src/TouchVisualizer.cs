/*
 * Shows a marker under each finger on screen: Start pools ten hidden markers, and Update activates
 * the one at the touch's fingerId, places it 7 units from the camera at the touch point, and
 * destroys it when the touch ends or is cancelled.
 */
using System;
using UnityEngine;

public class TouchVisualizer : MonoBehaviour
{
	public GameObject prefabTocco;
	private GameObject[] tocchiObj;
	private Camera telecamera;

	void Start()
	{
		this.telecamera = UiManager.Instance.Telecamera;
		this.tocchiObj = new GameObject[10];
		for (int i = 0; i < this.tocchiObj.Length; i++)
		{
			this.tocchiObj[i] = UnityEngine.Object.Instantiate(this.prefabTocco);
			this.tocchiObj[i].SetActive(value: false);
		}
	}

	void Update()
	{
		foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
		{
			// Replaces a marker destroyed by an earlier touch that ended; fingerId indexes the
			// array directly, so it must be below 10.
			while (this.tocchiObj[touch.fingerId] == null)
			{
				this.tocchiObj[touch.fingerId] = UnityEngine.Object.Instantiate(this.prefabTocco);
			}
			this.tocchiObj[touch.fingerId].SetActive(value: true);
			Vector3 position = this.telecamera.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 7f));
			this.tocchiObj[touch.fingerId].transform.position = position;
			if (touch.phase == UnityEngine.TouchPhase.Canceled || touch.phase == UnityEngine.TouchPhase.Ended)
			{
				UnityEngine.Object.Destroy(this.tocchiObj[touch.fingerId]);
				this.tocchiObj[touch.fingerId] = null;
			}
		}
	}
}
