// Stand-in for UnityEngine.Events: UnityEvent with the listeners that code adds at run time and the
// links that the scene editor wires (AddPersistentListener is this stand-in's own, for the host).
// Instantiate copies only the scene's links, as Unity does. An exception in a listener is printed and
// ends that call, as when the event system calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, string method)> persistent = new List<(Object, string)>();

        /// <summary>A link set in the scene: calls target's public method by name.</summary>
        public void AddPersistentListener(Object target, string method) => persistent.Add((target, method));

        protected void InvokePersistent(object[] args)
        {
            foreach (var (target, method) in persistent.ToArray())
            {
                if (target == null) continue;
                var types = Array.ConvertAll(args, a => a.GetType());
                var m = target.GetType().GetMethod(method, types) ?? target.GetType().GetMethod(method, Type.EmptyTypes);
                try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
                catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        internal UnityEventBase CloneFor(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var (target, method) in persistent) copy.persistent.Add((remap(target), method));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            try
            {
                InvokePersistent(new object[0]);
                foreach (var l in listeners.ToArray()) l();
            }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg)
        {
            try
            {
                InvokePersistent(new object[] { arg });
                foreach (var l in listeners.ToArray()) l(arg);
            }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
