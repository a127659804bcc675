/*
 * Keeps debug-only records of live objects for finding leaks: Register stores the current stack
 * trace and type name under the object's hash code, Unregister drops that entry, and Watch holds
 * weak references so watched objects can still be collected. Suspended switches off both Register
 * and Unregister, and Suspend hands back an IDisposable built around the flag's setter and its
 * current value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LeakTracking
{
    public abstract class LeakTracker
    {
        private static bool suspended;

        /// <summary>
        /// Keyed by GetHashCode, so two live objects with equal hash codes share one entry and the
        /// later Register overwrites the earlier one.
        /// </summary>
        private static Dictionary<long, (string, string)> allocations;

        private static BGc.IGt<Type> trackedTypes;

        public static readonly List<WeakReference<object>> TrackedObjects = new List<WeakReference<object>>();

        public static bool Suspended
        {
            get { return suspended; }
            private set { suspended = value; }
        }

        public static IDisposable Suspend()
        {
            // Passes a setter for the private flag together with the flag's present value to
            // Disposal.DisposableAction.Set.
            return Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => Suspended = value), Suspended);
        }

        public static Dictionary<long, (string, string)> Allocations
        {
            // Created on first read, so callers never see null.
            get
            {
                Dictionary<long, (string, string)> dictionary = allocations;
                if (dictionary != null)
                {
                    return dictionary;
                }
                Dictionary<long, (string, string)> result = new Dictionary<long, (string, string)>();
                allocations = result;
                return result;
            }
        }

        public static BGc.IGt<Type> TrackedTypes
        {
            get
            {
                BGc.IGt<Type> types = trackedTypes;
                if (types != null)
                {
                    return types;
                }
                BGc.IGt<Type> result = new BGc.IGt<Type>();
                trackedTypes = result;
                return result;
            }
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from callers compiled without the
        /// DEBUG symbol, so release builds record nothing.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Register(object obj)
        {
            if (Suspended)
            {
                return;
            }
            Type type = obj.GetType();
            TrackedTypes.Add(type);
            Allocations[obj.GetHashCode()] = (Environment.StackTrace, type.ToString());
        }

        [Conditional("DEBUG")]
        public static void Unregister(object obj)
        {
            if (Suspended)
            {
                return;
            }
            Allocations.Remove(obj.GetHashCode());
        }

        [Conditional("DEBUG")]
        public static void Watch(params object[] objs)
        {
            // Each object is wrapped in a WeakReference, so this list does not keep it alive.
            FHt.jHD.y21F<object>(objs, obj => TrackedObjects.Add(new WeakReference<object>(obj)));
        }

        public static void Forget(object obj)
        {
        }
    }
}
