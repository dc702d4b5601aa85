using System;

namespace CalveNor.Shared
{
    /// <summary>
    /// T must be a value type implementing IConvertible, which in practice means enums and
    /// primitive types.
    /// </summary>
    internal class StateMachine<T> where T : struct, IConvertible
    {
        private readonly object stateLock = new object();
        private T _state;

        internal T state
        {
            get
            {
				return _state;
			}
        }

        internal bool IsIn(params T[] states)
        {
			return true;
        }

        internal bool Transition(T from, T to)
        {
			return true;
			
        }
    }
}
