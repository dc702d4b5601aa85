using UnityEngine;

[CreateAssetMenu]
public partial class StringaTradotta : ScriptableObject
{
    [Header("Debug")]
    public bool debug;
    [Tooltip("Lingua della stringa")]
    [EnableIf(nameof(debug), true)] public SystemLanguage lingua;
    [Reordable, Header("Stringhe tradotte, l'indice rappresenta la lingua corrispondente all'enum SystemLanguage")]
    public Traduzione[] listaTraduzioni;

    /// <summary>
    /// Without a GameManager, as in the editor, the lingua field chosen in debug is used instead.
    /// </summary>
    public string GetStringaTradotta()
    {
        if (GameManager.Instance == null)
            return Traduzione(lingua);
        return Traduzione(GameManager.Instance.linguaScelta);
    }


    /// <summary>
    /// An empty list gives 1. Otherwise the language enum value is used directly as the array
    /// index, so the array must be long enough to reach it.
    /// </summary>
    public int GetResize()
    {
        if (listaTraduzioni.Length == 0)
            return 1;
        if (GameManager.Instance == null)
            return listaTraduzioni[(int)lingua].resize;
        return listaTraduzioni[(int)GameManager.Instance.linguaScelta].resize;
    }
}
