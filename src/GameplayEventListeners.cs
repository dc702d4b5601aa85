using System;

/// <summary>
/// Another game's gameplay events: OnWinlose is raised with the mode reached when a level ends.
/// </summary>
public class GameplayEventListeners
{
    public static GameplayEventListeners instance = new GameplayEventListeners();

    public Action<int> OnWinlose;
}
