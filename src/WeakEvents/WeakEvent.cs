/*
 * Stores event handlers by target and MethodInfo instead of by delegate, so a subscriber held
 * weakly can be collected while still subscribed. Handler keeps the target in a WeakReference, or
 * in a plain field when added with weak set to false, and calls the method through reflection with
 * the sender and args. Raise and Remove both drop handlers whose Target is null, so handlers of
 * collected subscribers are cleared whenever the event is raised or any handler is removed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Ufz;

namespace WeakEvents
{
    public class WeakEvent<TArgs> : cfl
        where TArgs : EventArgs
    {
        [DebuggerDisplay("Target: {Target} -- Method: {Method}")]
        private class Handler
        {
            private readonly WeakReference weakTarget;

            private readonly object strongTarget;

            private readonly MethodInfo method;

            public object Target
            {
                get
                {
                    // A strong target is tried first; otherwise the weak reference's target is
                    // returned, which becomes null once that object is collected.
                    object result = StrongTarget;
                    if (result == null)
                    {
                        result = WeakTarget.Target;
                    }
                    return result;
                }
            }

            public WeakReference WeakTarget
            {
                get { return weakTarget; }
            }

            public object StrongTarget
            {
                get { return strongTarget; }
            }

            public MethodInfo Method
            {
                get { return method; }
            }

            public Handler(Delegate del, bool weak = true)
            {
                if (del.Target != null)
                {
                    if (weak)
                    {
                        weakTarget = new WeakReference(del.Target);
                    }
                    else
                    {
                        strongTarget = del.Target;
                    }
                }
                else if (del.Method.IsStatic)
                {
                    // Static handlers have no instance, so the weak-reference slot holds cfl.J24w
                    // instead of a reference to a target.
                    weakTarget = cfl.J24w;
                }
                method = del.Method;
            }

            public void Invoke(object sender, TArgs args)
            {
                MethodInfo info = Method;
                object obj;
                if (Target != cfl.E24W)
                {
                    obj = Target;
                }
                else
                {
                    obj = null;
                }
                // The array supplies exactly two arguments, so the method must take two parameters
                // that can accept sender and args.
                info.Invoke(obj, new object[2]
                {
                    sender,
                    args
                });
            }

            public bool Matches(Delegate del)
            {
                // Compared by reference, so a handler matches only the same instance and the same
                // method; the cfl.E24W target of a static handler stands for a null target.
                if ((Target != cfl.E24W ? Target : null) != del.Target)
                {
                    return false;
                }
                return Method == del.Method;
            }
        }

        private readonly List<Handler> handlers;

        public WeakEvent()
        {
            handlers = new List<Handler>();
        }

        public void Add(Delegate del, bool weak = true)
        {
            handlers.Add(new Handler(del, weak));
        }

        public void AddFirst(Delegate del)
        {
            // Always stored weakly and placed at index 0 of the list.
            handlers.Insert(0, new Handler(del, true));
        }

        public void Remove(Delegate del)
        {
            foreach (Handler handler in FHt.jHD.c2ed<Handler>(handlers))
            {
                // Besides the matching handler, any handler whose target is null is removed in the
                // same pass, and every match is removed, so a delegate added twice goes away at
                // once.
                if (handler.Target == null || handler.Matches(del))
                {
                    handlers.Remove(handler);
                }
            }
        }

        public void Clear()
        {
            handlers.Clear();
        }

        public bool HasHandlers()
        {
            return FHt.jHD.L2ec<Handler>(handlers);
        }

        public void Raise(object sender, TArgs args)
        {
            foreach (Handler handler in FHt.jHD.c2ed<Handler>(handlers))
            {
                // A null target means the weakly held subscriber was collected; its handler is
                // removed instead of being invoked.
                if (handler.Target == null)
                {
                    handlers.Remove(handler);
                }
                else
                {
                    handler.Invoke(sender, args);
                }
            }
        }
    }
}
