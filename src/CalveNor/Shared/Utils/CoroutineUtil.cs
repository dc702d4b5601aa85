/*
 * Runs a coroutine's enumerator step by step so that exceptions from its MoveNext or Current don't
 * escape into Unity's scheduler. Try logs each exception and keeps going. RunThrowingIterator
 * stops at the first exception and reports the outcome through a callback, and
 * StartThrowingCoroutine hands it to MonoBehaviour.StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace CalveNor.Shared.Utils
{
    class CoroutineUtil
    {
        internal static IEnumerator Try(IEnumerator enumerator)
        {
            while (true)
            {
                // C# forbids yield return inside a try that has a catch, so the value is kept here
                // and yielded after the try.
                object current;

                try
                {
                    if (!enumerator.MoveNext())
                    {
                        yield break;
                    }

                    current = enumerator.Current;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);

                    // A C# iterator that throws is finished, so for one the next MoveNext ends the
                    // loop.
                    current = null;
                }

                yield return current;
            }
        }

        // MonoBehaviourのCoroutineでValidationErrorなどをCatchしてハンドリングできるようにするためのもの。
        public static Coroutine StartThrowingCoroutine(MonoBehaviour monoBehaviour, IEnumerator enumerator, Action<Exception> done)
        {
            return monoBehaviour.StartCoroutine(RunThrowingIterator(enumerator, done));
        }

        internal static IEnumerator RunThrowingIterator(IEnumerator enumerator, Action<Exception> done)
        {
            while (true)
            {
                object next;

                try
                {
                    if (!enumerator.MoveNext())
                    {
                        break;
                    }

                    next = enumerator.Current;
                }
                catch (Exception e)
                {
                    // done gets the exception here or null at the end, so it is called once for
                    // each run that ends. Exceptions inside a nested IEnumerator yielded as next
                    // run under Unity and aren't caught here.
                    done?.Invoke(e);
                    yield break;
                }

                yield return next;
            }

            done?.Invoke(null);
        }
    }
}
