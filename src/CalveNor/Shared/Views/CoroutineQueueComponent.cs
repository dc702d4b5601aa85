using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared.Views
{
    internal class CoroutineQueueComponent : MonoBehaviour
    {
        /// <summary>
        /// Routines are held in first-in, first-out order.
        /// </summary>
        private Queue<IEnumerator> coroutinesQueue = new Queue<IEnumerator>();
		
        internal void OnEnable()
        {
           
        }

        private IEnumerator ProcessCoroutinesQueueCo()
        {
            yield return null;
        }

        internal void QueueCoroutine(IEnumerator coroutine)
        {
          
        }

        internal bool IsCoroutineQueueEmpty()
        {
            return true;
        }

        /// <summary>
        /// Unity also sends Reset in the editor when the component is first added or reset from the
        /// Inspector.
        /// </summary>
        internal void Reset()
        {
            
        }
    }
}
