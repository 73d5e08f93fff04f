/*
 * Tracks a current state and allows changes only along paths registered with AddPath; any other
 * assignment to CurrentState is silently ignored. An accepted change records PreviousState and
 * then raises CurrentStateChanged. Example: after AddPath(A, B) and ResetCurrentState(A), setting
 * B succeeds, while setting A again does nothing unless an A-to-A path exists.
 */
using System;
using System.Collections.Generic;

namespace Evbeto.AIP.Private
{
    public class FiniteStateMachine<T>
    {
        private T _currentState;

        public T CurrentState
        {
            get { return _currentState; }
            set
            {
                if (!CanSetState(value)) return;
                PreviousState = _currentState;
                _currentState = value;
                OnCurrentStateChanged();
            }
        }

        public T PreviousState { get; private set; }

        public FiniteStateMachine<T> AddPath(T fromState, T toState)
        {
            EnsureEntryOfState(fromState);
            _allowedNextStates[fromState].Add(toState);
            return this;
        }

        private Dictionary<T, HashSet<T>> _allowedNextStates = new Dictionary<T, HashSet<T>>();

        /// <summary>
        /// Requires initialState to have been used as a fromState, and sets both current and
        /// previous state without raising the event. For a reference-type T, assigning CurrentState
        /// before this call passes null to ContainsKey, which throws.
        /// </summary>
        public void ResetCurrentState(T initialState)
        {
            if (!_allowedNextStates.ContainsKey(initialState)) throw new ArgumentException("No path defined for initial state", "initialState");
            PreviousState = initialState;
            _currentState = initialState;
        }

        private void EnsureEntryOfState(T fromState)
        {
            if (!_allowedNextStates.ContainsKey(fromState))
                _allowedNextStates.Add(fromState, new HashSet<T>());
        }

        private bool CanSetState(T nextValue)
        {
            return _allowedNextStates.ContainsKey(_currentState)
                   && _allowedNextStates[_currentState].Contains(nextValue);
        }

        public event EventHandler CurrentStateChanged;

        private void OnCurrentStateChanged()
        {
            if (CurrentStateChanged != null)
                CurrentStateChanged(this, EventArgs.Empty);
        }
    }
}
