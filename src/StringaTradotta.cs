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
    /// The string labels translate with when they have none of their own.
    /// </summary>
    public static StringaTradotta globale;

    /// <summary>
    /// For a reminder: the day after leaving the game on which it is shown.
    /// </summary>
    public int day;

    /// <summary>
    /// The text in the game's language.
    /// </summary>
    public string Valore() => GetStringaTradotta();

    public string value => Valore();

    /// <summary>
    /// The text in this language, indexed by the language's enum value as the list is.
    /// </summary>
    public string Traduzione(SystemLanguage lingua) => listaTraduzioni[(int)lingua].testo;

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
