using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalveNor.Shared
{
    /// <summary>
    /// Hands actions to the main thread, which runs them from the frame loop.
    /// </summary>
    internal static class MainDispatcher
    {
        /// <summary>
        /// The main thread's scheduler, taken on first use, which the game makes on the main thread.
        /// </summary>
        private static readonly TaskScheduler mainThread = TaskScheduler.Current;

        internal static void Post(Action action) =>
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, mainThread);
    }
}
