/*
 * Records, in DEBUG builds only, where objects were created. Track stores the current stack trace
 * and type name under the object's hash code and adds the type to TrackedTypes. Untrack removes
 * that entry again, and both do nothing while IsSuppressed is set. Suppress passes a setter for
 * IsSuppressed and its current value to DisposableAction.Guard. Watch keeps weak references to
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Tracking
{
    public abstract class ObjectTracker
    {
        private static bool isSuppressed;
        /// <summary>
        /// Keys come from GetHashCode, so two objects with equal hash codes share one entry, and
        /// the later Track overwrites the earlier one.
        /// </summary>
        private static Dictionary<long, (string, string)> allocations;
        private static Jr9.brh<Type> trackedTypes;
        public static readonly List<WeakReference<object>> WatchedObjects;

        public static bool IsSuppressed
        {
            get => isSuppressed;
            private set => isSuppressed = value;
        }

        public static IDisposable Suppress()
        {
            return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => IsSuppressed = value), IsSuppressed);
        }

        public static Dictionary<long, (string, string)> Allocations
        {
            get
            {
                // Created on first access.
                return allocations ??= new Dictionary<long, (string, string)>();
            }
        }

        public static Jr9.brh<Type> TrackedTypes
        {
            get
            {
                return trackedTypes ??= new Jr9.brh<Type>();
            }
        }

        /// <summary>
        /// Because of ConditionalAttribute, calls to this method are compiled away in callers built
        /// without DEBUG.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("DEBUG")]
        public static void Watch(params object[] objs)
        {
            // Each object is wrapped in a WeakReference, so watching it does not keep it alive.
            Wgh.zgc.IT4E(objs, obj => WatchedObjects.Add(new WeakReference<object>(obj)));
        }

        public static void Forget(object obj)
        {
        }

        static ObjectTracker()
        {
            // Created in the static constructor, so the list exists before any Watch call.
            WatchedObjects = new List<WeakReference<object>>();
        }

        [System.Diagnostics.ConditionalAttribute("DEBUG")]
        public static void Track(object obj)
        {
            if (IsSuppressed)
            {
                return;
            }

            var type = obj.GetType();
            TrackedTypes.Add(type);
            // Environment.StackTrace captures the stack at the moment Track is called.
            Allocations[obj.GetHashCode()] = (System.Environment.StackTrace, type.ToString());
        }

        [System.Diagnostics.ConditionalAttribute("DEBUG")]
        public static void Untrack(object obj)
        {
            if (IsSuppressed)
            {
                return;
            }
            // Removing a key that was never tracked does nothing.
            Allocations.Remove(obj.GetHashCode());
        }
    }
}
