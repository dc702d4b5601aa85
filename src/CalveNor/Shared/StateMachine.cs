using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalveNor.Shared
{
    /// <summary>
    /// T must be a value type implementing IConvertible, which in practice means enums and
    /// primitive types. Entering a state runs the function registered for it, if any; a function
    /// that returns a routine has it run as a coroutine of the owner.
    /// </summary>
    internal class StateMachine<T> where T : struct, IConvertible
    {
        internal delegate IEnumerator StateFunction();

        internal class State
        {
            internal StateFunction function;

            public static implicit operator State(StateFunction function) => new State { function = function };
        }

        private readonly object stateLock = new object();
        private T _state;
        private readonly object owner;
        private readonly IDictionary<T, State> states;

        internal StateMachine() { }

        internal StateMachine(object owner, IDictionary<T, State> states)
        {
            this.owner = owner;
            this.states = states;
        }

        internal T state
        {
            get
            {
				return _state;
			}
        }

        internal bool IsInState(T state)
        {
            return EqualityComparer<T>.Default.Equals(_state, state);
        }

        internal bool IsIn(params T[] states)
        {
			return Array.IndexOf(states, _state) >= 0;
        }

        /// <summary>
        /// Moves to <paramref name="to"/> only while the machine is in <paramref name="from"/>.
        /// </summary>
        internal bool Transition(T from, T to)
        {
            lock (stateLock)
            {
                if (!IsInState(from))
                    return false;
                _state = to;
            }
            return true;
        }

        internal void ChangeState(T state)
        {
            lock (stateLock)
            {
                _state = state;
            }
            if (states == null || !states.TryGetValue(state, out State entered) || entered?.function == null)
                return;
            IEnumerator routine = entered.function();
            if (routine != null && owner is MonoBehaviour behaviour)
                behaviour.StartCoroutine(routine);
        }
    }
}
