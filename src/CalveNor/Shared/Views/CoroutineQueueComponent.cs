/*
 * Runs queued routines on this component one at a time, in the order they were queued. A loop
 * started in OnEnable waits for each routine to finish before it starts the next one. While the
 * queue is empty, the loop checks again once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared.Views
{
    internal class CoroutineQueueComponent : MonoBehaviour
    {
        private Queue<IEnumerator> coroutinesQueue = new Queue<IEnumerator>();
		
        internal void OnEnable()
        {
            StartCoroutine(ProcessCoroutinesQueueCo());
        }

        private IEnumerator ProcessCoroutinesQueueCo()
        {
            while (true)
            {
                // A routine stays at the head of the queue until it has finished.
                while (coroutinesQueue.Count > 0)
                {
                    yield return StartCoroutine(coroutinesQueue.Peek());
                    // The routine is removed only after it completes, so AddOnce still counts the
                    // running routine as queued.
                    coroutinesQueue.Dequeue();
                }
                // Yields one frame while the queue is empty, so the loop does not spin within a
                // single frame.
                yield return null;
            }
        }

        internal void QueueCoroutine(IEnumerator coroutine)
        {
            coroutinesQueue.Enqueue(coroutine);
        }

        internal void Add(IEnumerator coroutine)
        {
            QueueCoroutine(coroutine);
        }

        /// <summary>
        /// Queues the routine unless one of the same kind is already waiting or running.
        /// </summary>
        internal void AddOnce(IEnumerator coroutine)
        {
            foreach (var queued in coroutinesQueue)
                if (queued.GetType() == coroutine.GetType()) return;
            QueueCoroutine(coroutine);
        }

        internal bool IsCoroutineQueueEmpty()
        {
            return coroutinesQueue.Count == 0;
        }

        internal void Reset()
        {
            
        }
    }
}
