using bVak;
using dLvA;
using eVaz;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using YVS5;
using zVPW;

namespace BIyf
{
  /// <summary>
  /// Provides a leak tracker for debug builds.
  /// </summary>
  /// 
  public abstract class LeakTracker
  {
    /// <summary>
    /// Is tracking suppressed?
    /// </summary>
    /// 
    private static bool suppressed;

    /// <summary>
    /// The tracked objects by hash code, with the stack trace and type name at tracking time.
    /// </summary>
    /// 
    private static Dictionary<long, (string, string)> trackedObjects;

    /// <summary>
    /// The tracked types.
    /// </summary>
    /// 
    private static PVPe<Type> trackedTypes;

    /// <summary>
    /// Provides weak references to the tracked objects.
    /// </summary>
    /// 
    public static readonly List<WeakReference<object>> References;

    /// <summary>
    /// Is tracking suppressed?
    /// </summary>
    /// 
    public static bool IsSuppressed
    {
      get => suppressed;
      private set => suppressed = value;
    }

    /// <summary>
    /// Returns a scope over the suppression state.
    /// </summary>
    /// 
    /// <returns>A scope to dispose when it ends.</returns>
    /// 
    public static IDisposable Suppress()
    {
      // The scope is given a setter and the current state, so disposing it can set IsSuppressed
      // back to the state captured here.
      return dVSP.QVS4(new tVal<bool>(value => IsSuppressed = value), IsSuppressed);
    }

    /// <summary>
    /// Gets the tracked objects.
    /// </summary>
    /// 
    public static Dictionary<long, (string, string)> TrackedObjects
    {
      get
      {
        // Created on first access; this lazy setup is not synchronized, so concurrent first
        // callers may each create a collection.
        var a = trackedObjects;
        if (a is null)
        {
          a = new Dictionary<long, (string, string)>();
          trackedObjects = a;
        }
        return a;
      }
    }

    /// <summary>
    /// Gets the tracked types.
    /// </summary>
    /// 
    public static PVPe<Type> TrackedTypes
    {
      get
      {
        var a = trackedTypes;
        if (a is null)
        {
          a = new PVPe<Type>();
          trackedTypes = a;
        }
        return a;
      }
    }

    /// <summary>
    /// Tracks an object with its type and the current stack trace.
    /// </summary>
    /// 
    /// <param name="obj">The object to track.</param>
    /// 
    [Conditional("DEBUG")]
    public static void Track(object obj)
    {
      if (IsSuppressed)
      {
        return;
      }

      // A null object throws here, and also in Untrack.
      Type type = obj.GetType();
      TrackedTypes.Add(type);
      // Keyed by hash code, so two live objects with equal hash codes overwrite each other, and a
      // later Untrack of either removes the single entry.
      TrackedObjects[obj.GetHashCode()] = (Environment.StackTrace, type.ToString());
    }

    /// <summary>
    /// Stops tracking an object.
    /// </summary>
    /// 
    /// <param name="obj">The object to stop tracking.</param>
    /// 
    [Conditional("DEBUG")]
    public static void Untrack(object obj)
    {
      if (IsSuppressed)
      {
        return;
      }

      // An object whose hash code changed after tracking leaves its entry in place.
      TrackedObjects.Remove(obj.GetHashCode());
    }

    /// <summary>
    /// Adds weak references to the objects.
    /// </summary>
    /// 
    /// <param name="objs">The objects to reference.</param>
    /// 
    [Conditional("DEBUG")]
    public static void TrackReferences(params object[] objs)
    {
      // Entries are only ever added, never pruned, so dead references stay in the list.
      mVap.OVRL<object>(objs, obj => References.Add(new WeakReference<object>(obj)));
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    /// 
    /// <param name="obj">The object.</param>
    /// 
    public static void Observe(object obj)
    {
    }

    /// <summary>
    /// References is created eagerly, unlike the lazily created dictionary and type set.
    /// </summary>
    static LeakTracker()
    {
      DLvO.MTTr();
      References = new List<WeakReference<object>>();
    }
  }
}
