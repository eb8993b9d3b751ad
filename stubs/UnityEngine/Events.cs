// Stand-in for Unity's UnityEngine.Events: events that keep the listeners added at run time and call them in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>
        /// Only listeners added at run time are kept; Unity's events also hold persistent listeners
        /// set up in the Inspector, which this stub has no place for.
        /// </summary>
        private readonly List<Delegate> calls = new List<Delegate>();

        private protected void Add(Delegate call) => calls.Add(call);

        private protected void Remove(Delegate call) => calls.RemoveAll(c => c.Equals(call));

        private protected Delegate[] Calls() => calls.ToArray();

        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in Calls())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls())
                call(arg0);
        }
    }
}
