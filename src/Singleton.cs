using UnityEngine;

/// <summary>
/// Base of the game's managers that one scene object holds: Instance is that object, set when it
/// wakes (or found in the scene when asked for before).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    static T istanza;

    public static T Instance
    {
        get
        {
            if (istanza == null) istanza = FindObjectOfType<T>();
            return istanza;
        }
    }

    public virtual void Awake()
    {
        istanza = (T)this;
    }
}
