using UnityEngine;

/// <summary>
/// Singleton that creates its own object the first time instance is asked for and none exists.
/// </summary>
public class SingletonIstanziabile<T> : MonoBehaviour where T : SingletonIstanziabile<T>
{
    static T istanza;

    public static T instance
    {
        get
        {
            if (istanza == null) istanza = FindObjectOfType<T>();
            if (istanza == null) istanza = new GameObject(typeof(T).Name).AddComponent<T>();
            return istanza;
        }
    }

    public virtual void Awake()
    {
        istanza = (T)this;
    }
}
