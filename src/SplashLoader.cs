/// <summary>
/// The splash screen's loading state: toys wait while it is still loading what they read.
/// </summary>
public static class SplashLoader
{
	public static bool loading;
}
