namespace CalveNor.Shared.Models
{
    internal class MemoryInfo
    {
        /// <summary>
        /// Free memory in megabytes.
        /// </summary>
        internal static int freeMemoryMB => 0;
    }
}
