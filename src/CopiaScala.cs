using UnityEngine;

public class CopiaScala : MonoBehaviour
{
    public Transform target;
    // Update is called once per frame
    void Update()
    {
        // Copies the target scale every frame, so target must never be null.
        gameObject.transform.localScale = new Vector3(target.localScale.x, target.localScale.y, target.localScale.z);
    }
}
