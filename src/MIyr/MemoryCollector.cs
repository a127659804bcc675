using Quaratia.GarbageCollection;
using dLvA;
using EVXj;
using lLQ0;
using System;
using Utilities.Numerics;

namespace MIyr
{
  /// <summary>
  /// Provides garbage collection and memory collection actions.
  /// </summary>
  public static class MemoryCollector
  {
    /// <summary>
    /// Bytes counted since the last collection check.
    /// </summary>
    public static long PendingBytes;

    /// <summary>
    /// Events counted since the last collection check.
    /// </summary>
    public static long PendingEvents;

    /// <summary>
    /// Time of the last collection check.
    /// </summary>
    private static DateTime lastCollection;

    /// <summary>
    /// Collects garbage, waits for pending finalizers and collects again.
    /// </summary>
    public static void Collect()
    {
      // The second pass reclaims objects whose finalizers ran during the wait, which the first
      // pass could only queue for finalization.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// Suppresses the finalizer for the object.
    /// </summary>
    /// 
    /// <param name="obj">The object whose finalizer is suppressed.</param>
    /// 
    public static void SuppressFinalize(object obj) => GC.SuppressFinalize(obj);

    /// <summary>
    /// Calculates garbage collection thresholds.
    /// </summary>
    /// 
    /// <param name="level">The garbage collection level.</param>
    /// <param name="bytes">Force garbage collection after how many bytes?</param>
    /// <returns>How many events may pass before a collection is due.</returns>
    /// 
    public static long GetThresholds(this GCLevel level, out long bytes)
    {
      // Byte limits are whole mebibytes: 209715200 is 200 MiB, 20971520 is 20 MiB and 104857600 is
      // 100 MiB.
      if (level == GCLevel.VeryLight)
      {
        bytes = 209715200L;
        return 5000L;
      }
      else if (level == GCLevel.Light)
      {
        bytes = 209715200L;
        return 1000L;
      }
      else if (level == GCLevel.Aggresive)
      {
        bytes = 20971520L;
        return 100L;
      }

      // Normal and any unlisted level fall through to 100 MiB and 500 events.
      bytes = 104857600L;
      return 500L;
    }

    /// <summary>
    /// Runs a garbage collection when the thresholds of the level are reached.
    /// </summary>
    /// 
    /// <param name="level">What level of garbage collection should be invoked?</param>
    /// 
    public static void CollectIfNeeded(GCLevel level = GCLevel.Normal)
    {
      var events = level.GetThresholds(out var bytes);
      // A check is due when either limit is reached; events trigger at equality, bytes only when
      // strictly over.
      if (PendingEvents < events && PendingBytes <= bytes)
      {
        return;
      }

      // A full collection runs only if 60 seconds have passed since the last check, so frequent
      // thresholds cannot collect more than about once a minute.
      bool elapsed = NumericExtensions.IsWithinSecondsOfNow(lastCollection, 60d);
      if (DebugTools.DebugSettings.RunDebug)
      {
        string header = String.Format(ELQe.ULf1(257114), PendingEvents, StringExtensions.FormatMegabytes(PendingBytes, false));
        var dur = NumericExtensions.SecondsSince(lastCollection);
        string suffix;

        if (elapsed)
        {
          suffix = ELQe.ULf1(257326);
        }
        else
        {
          suffix = ELQe.ULf1(257292);
        }

        DebugTools.DebugSettings.WriteLog(header + String.Format(ELQe.ULf1(257242), dur, suffix), true);
      }

      if (elapsed)
      {
        Collect();
      }

      // The counters and the timestamp are reset even when no collection ran, so a skipped check
      // still starts a new counting window.
      PendingEvents = 0;
      PendingBytes = 0;
      lastCollection = DateTime.Now;
    }

    /// <summary>
    /// Initializes the garbage collection timing.
    /// </summary>
    /// 
    static MemoryCollector()
    {
      DLvO.MTTr();
      lastCollection = DateTime.Now;
    }
  }
}
