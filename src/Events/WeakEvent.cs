/*
 * Keeps a list of event handlers that by default reach their target only through a WeakReference,
 * so subscribing does not keep the subscriber alive. Each handler stores the target and the
 * MethodInfo, and it is invoked by reflection with the sender and the event args. Raise and Remove
 * both drop any handler whose target has been collected while they walk the list.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;

namespace Events
{
    public class WeakEvent<TEventArgs> : M3x.n3s where TEventArgs : System.EventArgs
    {
        private readonly List<Handler> handlers;

        [System.Diagnostics.DebuggerDisplayAttribute("Target: {Target} -- Method: {Method}")]
        private class Handler
        {
            private readonly System.WeakReference weakTarget;
            private readonly object strongTarget;
            private readonly System.Reflection.MethodInfo method;

            public System.WeakReference WeakTarget => this.weakTarget;

            public object StrongTarget => this.strongTarget;

            public System.Reflection.MethodInfo Method => this.method;

            /// <summary>
            /// A static method has no target, so it gets a sentinel object; with weak set to false,
            /// the target is held strongly and is never collected.
            /// </summary>
            public Handler(System.Delegate del, bool weak = true)
            {
                if (del.Target == null)
                {
                    if (del.Method.IsStatic)
                        this.weakTarget = M3x.n3s.sTK6;
                }
                else if (weak)
                    this.weakTarget = new System.WeakReference(del.Target);
                else
                    this.strongTarget = del.Target;
                this.method = del.Method;
            }

            public object Target
            {
                get
                {
                    // A strong target takes priority, and the WeakReference is read only when none
                    // is held.
                    var target = this.StrongTarget;
                    return target ?? this.WeakTarget.Target; // 弱参照传递，宿主已被回收时，为null。
                }
            }

            public void Invoke(object sender, TEventArgs e)
            {
                // MethodInfo.Invoke wraps any exception thrown by the handler in a
                // TargetInvocationException.
                this.Method.Invoke(this.Target == M3x.n3s.HTKY ? null : this.Target, new object[] { sender, e });
            }

            public bool Matches(System.Delegate del)
            {
                // Two handlers match only when both the target instance and the method are the
                // same; the sentinel target of a static handler stands for a null target.
                if ((this.Target == M3x.n3s.HTKY ? null : this.Target) == del.Target) //引用同域
                { //相同实例方法
                    return this.Method == del.Method;
                }
                return false;
            }
        }

        public void Add(System.Delegate del, bool weak = true)
        {
            // Duplicates are allowed: adding the same delegate twice stores two handlers.
            this.handlers.Add(new Handler(del, weak));
        }

        public void AddFirst(System.Delegate del)
        {
            // Always weak, and placed at the front of the list.
            this.handlers.Insert(0, new Handler(del, true));
        }

        public void Remove(System.Delegate del)
        {
            foreach (var handler in Wgh.zgc.ITqD(this.handlers))
            {
                // Collected handlers are pruned here as well; continue keeps Matches from running
                // on them.
                if (handler.Target == null)
                {
                    this.handlers.Remove(handler);
                    continue;
                }
                // Every matching handler is removed, so duplicates added through Add all go at
                // once.
                if (handler.Matches(del))
                {
                    this.handlers.Remove(handler);
                }
            }
        }

        public void Clear()
        {
            this.handlers.Clear();
        }

        public bool CheckHandlers()
        {
            return Wgh.zgc.tTqa(this.handlers);
        }

        public void Raise(object sender, TEventArgs e)
        {
            foreach (var handler in Wgh.zgc.ITqD(this.handlers))
            {
                // A static handler's sentinel target and a strong target are never null, so only
                // weakly held, collected handlers are removed here.
                if (handler.Target == null)
                {
                    this.handlers.Remove(handler);
                    continue;
                }
                handler.Invoke(sender, e);
            }
        }

        public WeakEvent() : base()
        {
            this.handlers = new List<Handler>();
        }
    }
}
