using UnityEngine;

public class SetMaxSuoniContemporanei : MonoBehaviour
{
    /// <summary>
    /// Applied once in Start; later edits of this field are not sent to the player.
    /// </summary>
    public int maxSuoniContemporanei = 100; // permette di cambiare il valore da editor usando la serialization
    // Start is called before the first frame update
    void Start()
    {
        // cambia runtime la max contemporaneità di suoni
        AudioManager.Instance.maxSuoniContemporanei = maxSuoniContemporanei;
    }
}
