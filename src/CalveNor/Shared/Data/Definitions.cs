namespace CalveNor.Shared.Data
{
    /// <summary>
    /// Names shared across the app: the coroutine managers by role.
    /// </summary>
    internal static class Definitions
    {
        internal const string MANAGER_COROUTINE_POPUP = "ManagerCoroutinePopup";
    }
}
