namespace CalveNor.Shared.Firebase
{
    /// <summary>
    /// An analytics event named for Firebase.
    /// </summary>
    internal class FirebaseTracking
    {
        internal readonly string name;

        internal FirebaseTracking(string name) { this.name = name; }
    }
}
