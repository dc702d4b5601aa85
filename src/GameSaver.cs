using System;
using UnityEngine;

/// <summary>
/// Keeps the game's save state, a GameSave, as a JSON string in PlayerPrefs. instance is null
/// until a scene holds one.
/// </summary>
public class GameSaver : MonoBehaviour
{
    public static GameSaver instance;

    const string CHIAVE = "GameSave";

    string saveString;

    void Awake()
    {
        instance = this;
        saveString = PlayerPrefs.GetString(CHIAVE, "");
    }

    public GameSave LoadSaveState()
    {
        return string.IsNullOrEmpty(saveString) ? new GameSave() : JsonUtility.FromJson<GameSave>(saveString);
    }

    public void SetSaveString(GameSave save)
    {
        saveString = JsonUtility.ToJson(save);
    }

    /// <summary>
    /// The tens saved: how many of the lights' puzzle are in place.
    /// </summary>
    public int PrendiDecine()
    {
        return LoadSaveState().decineAapposto;
    }

    public void SaveSaveString()
    {
        PlayerPrefs.SetString(CHIAVE, saveString);
        PlayerPrefs.Save();
    }
}

/// <summary>
/// What GameSaver keeps: how far the lights' puzzle has got.
/// </summary>
[Serializable]
public class GameSave
{
    public int decineAapposto;
}
