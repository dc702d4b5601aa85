using System;
using System.Threading.Tasks;

namespace CalveNor.Antistress.Utils
{
    /// <summary>
    /// Runs asynchronous actions one after another, in the order they were queued.
    /// </summary>
    internal static class QueueManager
    {
        private static Task last = Task.CompletedTask;

        internal static void Enqueue(Func<Task> action)
        {
            last = RunAfter(last, action);
        }

        private static async Task RunAfter(Task previous, Func<Task> action)
        {
            await previous;
            await action();
        }
    }
}
