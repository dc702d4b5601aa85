namespace Tuvi.Utility
{
    /// <summary>
    /// The steps of the tutorial the user has done.
    /// </summary>
    public static class Tutorial
    {
        /// <summary>
        /// Set once a zen stone has been picked up.
        /// </summary>
        public static bool PietraPresa;
    }
}
