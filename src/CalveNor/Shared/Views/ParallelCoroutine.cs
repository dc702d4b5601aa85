/*
 * Holds a queue of Unity Coroutine handles. Add accepts a handle, and WaitForAll yields a single
 * frame and then ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared.Views
{
    internal class ParallelCoroutine
    {
        private Queue<Coroutine> coroutines = new Queue<Coroutine>();

        internal void Add(Coroutine coroutine)
        {
      
        }

        internal IEnumerator WaitForAll()
        {
            yield return null;
			
        }
    }
}
