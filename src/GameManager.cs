/// <summary>
/// The manager of the game in play, one per scene; toys reach it as GameManager.Instance.
/// </summary>
public class GameManager : Singleton<GameManager>
{
}
