// Stand-in for Firebase.Extensions' ContinueWithOnMainThread: the continuation runs later on the frame loop,
// through the engine stand-in's main-thread scheduler, so ContinueWith calls made inside it stay on the frame loop too.
using System;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation) =>
            task.ContinueWith(t => Logged(() => continuation(t)), CancellationToken.None, TaskContinuationOptions.None, MainThread.scheduler);

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) =>
            task.ContinueWith(t => Logged(() => continuation(t)), CancellationToken.None, TaskContinuationOptions.None, MainThread.scheduler);

        // The exception still faults the returned task; it is also logged so that it is not lost.
        static void Logged(Action action)
        {
            try { action(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); throw; }
        }
    }
}
