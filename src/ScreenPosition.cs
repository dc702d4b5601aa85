/// <summary>
/// Where an object stands by a ScreenPoint: CENTER_OUT centred on it, RIGHT_OUT half a screen
/// further right, out of view.
/// </summary>
public enum ScreenPosition { CENTER_OUT, RIGHT_OUT }
