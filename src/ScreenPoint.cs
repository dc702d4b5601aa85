/// <summary>
/// A point on the screen's edge that PipelineParallax turns into the world: RIGHT is the middle of the right edge.
/// </summary>
public enum ScreenPoint { RIGHT }
