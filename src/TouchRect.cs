/// <summary>
/// A Touchable laid on a UI rect, for a Bottone that takes its touches through the game's touch
/// system.
/// </summary>
public class TouchRect : Touchable { }
