/// <summary>
/// The scenes' loading state shared with the toys.
/// </summary>
public static class SceneStateMachine
{
	/// <summary>
	/// Set by a toy's scene to be counted among the scenes to load.
	/// </summary>
	public static bool includeSceneToLoad;
}
