/// <summary>
/// Follows the network's events for the video streaming; this game streams without it.
/// </summary>
public class NetworkManager
{
}
