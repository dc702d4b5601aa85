using UnityEngine;

namespace IK
{
    /// <summary>
    /// Puts the object's Rigidbody to sleep when it wakes, so it stays still until something
    /// touches it; callers call Awake again to put it back to sleep after moving it.
    /// </summary>
    public class RigidbodySleep : MonoBehaviour
    {
        public void Awake()
        {
            GetComponent<Rigidbody>().Sleep();
        }
    }
}
