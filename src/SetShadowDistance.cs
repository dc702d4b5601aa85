using UnityEngine;

/// <summary>
/// Has no effect yet.
/// </summary>
public class SetShadowDistance : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
