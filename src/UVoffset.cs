using UnityEngine;

public class UVoffset : MonoBehaviour
{
    public Material materiale;
    public Vector2  velocitaUV;
    private Vector2 offset;

    // Use this for initialization
    void Start()
    {
        offset = new Vector2(0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Adds velocitaUV once per frame, so the scroll speed depends on the frame rate.
        offset += velocitaUV;

        materiale.SetTextureOffset("_MainTex", offset);
    }
}
