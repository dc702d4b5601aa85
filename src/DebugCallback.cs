/// <summary>
/// Component whose one public method takes a string and runs no statements.
/// </summary>
public class DebugCallback : UnityEngine.MonoBehaviour {
	public void ZZZ_DebugTest(string stringa) { }
}
