/*
 * Toggles the bulletin object on or off on each ShowBoard call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletinBoard : MonoBehaviour
{
    public void ShowBoard()
    {
        this.bulletin.SetActive(!this.bulletin.active);
    }

    public GameObject bulletin;

    public Text versione;
}
