using System;
using Quaratia.GarbageCollection;

namespace UVw
{
	/// <summary>
	/// Garbage collection helpers of build C: a full collection, finalizer suppression for
	/// disposed objects, and a collection once the tracked allocations pass the limits of a level.
	/// Build B's twin is <c>MemoryManagement.MemoryCollector</c>, build A's <c>MIyr.MemoryCollector</c>.
	/// </summary>
	public static class iVn
	{
		/// <summary>Allocated bytes counted since the last check.</summary>
		public static long PendingBytes;

		/// <summary>Allocations counted since the last check.</summary>
		public static long PendingCount;

		private static DateTime lastCollect = DateTime.Now;

		/// <summary>
		/// Collects, waits for the finalizers, and collects again so that what they released is
		/// reclaimed too.
		/// </summary>
		public static void VTK5()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		/// <summary>
		/// Called at the end of Dispose: the object needs no finalization any more.
		/// </summary>
		public static void lTKe(object obj)
		{
			GC.SuppressFinalize(obj);
		}

		/// <summary>
		/// The count limit of a level, with the byte limit through maxBytes. VeryLight: 5000 / 200
		/// MiB. Light: 1000 / 200 MiB. Aggresive: 100 / 20 MiB. Any other: 500 / 100 MiB.
		/// </summary>
		private static long GetLimits(GCLevel level, out long maxBytes)
		{
			if (level == GCLevel.VeryLight)
			{
				maxBytes = 209715200L;
				return 5000L;
			}
			if (level == GCLevel.Light)
			{
				maxBytes = 209715200L;
				return 1000L;
			}
			if (level == GCLevel.Aggresive)
			{
				maxBytes = 20971520L;
				return 100L;
			}
			maxBytes = 104857600L;
			return 500L;
		}

		/// <summary>
		/// Nothing happens below the level's limits (the count reaching its limit or the bytes
		/// passing theirs). Above them a full collection runs when the previous check lies within
		/// the last 60 seconds; either way the counters and the time of the check start afresh.
		/// </summary>
		public static void qTKN(GCLevel level)
		{
			long maxBytes;
			long maxCount = GetLimits(level, out maxBytes);
			if (PendingCount < maxCount && PendingBytes <= maxBytes)
			{
				return;
			}
			bool recent = (DateTime.Now - lastCollect).TotalMilliseconds <= 60000.0;
			if (recent)
			{
				VTK5();
			}
			PendingCount = 0L;
			PendingBytes = 0L;
			lastCollect = DateTime.Now;
		}
	}
}
