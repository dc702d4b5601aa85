// The engine stand-in's main thread: frames run as tasks on this scheduler, so a continuation the game
// queues with Task.ContinueWith during a frame runs on the frame loop (later in the frame), not on a pool thread.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace StandIn
{
    internal sealed class MainThread : TaskScheduler
    {
        internal static readonly MainThread scheduler = new MainThread();
        readonly Queue<Task> queue = new Queue<Task>();

        /// Runs the action as a task on this scheduler, so that TaskScheduler.Current is this one inside it.
        internal static void Run(Action action)
        {
            var task = new Task(action);
            task.RunSynchronously(scheduler);
            if (task.IsFaulted) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
        }

        /// Runs the continuations queued so far, and those they queue in turn.
        internal static void Drain()
        {
            while (true)
            {
                Task next;
                lock (scheduler.queue) { if (scheduler.queue.Count == 0) return; next = scheduler.queue.Dequeue(); }
                scheduler.TryExecuteTask(next);
            }
        }

        internal static void Clear() { lock (scheduler.queue) scheduler.queue.Clear(); }

        protected override void QueueTask(Task task) { lock (queue) queue.Enqueue(task); }
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => !taskWasPreviouslyQueued && TryExecuteTask(task);
        protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToArray(); }
    }
}
