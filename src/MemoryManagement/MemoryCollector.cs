/*
 * Counts pending allocations in two public counters and triggers a full garbage collection once a
 * GCLevel's count or byte limit is reached. GetLimits maps each level to its limits, and
 * CollectIfNeeded checks the counters against them. Once a limit is reached, CollectIfNeeded
 * resets both counters and the last-collect time, whether or not it collected.
 */
using System;
using System.Text;
using Quaratia.GarbageCollection;

namespace MemoryManagement
{
    public static class MemoryCollector
    {
        public static long PendingBytes = 0L;

        public static long PendingCount = 0L;

        private static DateTime lastCollect = DateTime.Now;

        /// <summary>
        /// The second Collect reclaims objects whose finalizers ran during WaitForPendingFinalizers
        /// and were only then freed.
        /// </summary>
        public static void ForceCollect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        public static void SuppressFinalize(object obj)
        {
            GC.SuppressFinalize(obj);
        }

        /// <summary>
        /// Returns the maximum pending count and sets maxBytes; any level not matched below,
        /// including Normal, gets 500 and 104857600.
        /// </summary>
        public static long GetLimits(this GCLevel level, out long maxBytes)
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

        public static void CollectIfNeeded(GCLevel level = GCLevel.Normal)
        {
            long maxBytes;
            long maxCount = level.GetLimits(out maxBytes);
            // The count limit is exclusive and the byte limit inclusive: at Normal, 499 objects
            // with 104857600 bytes returns here, while 500 objects goes on.
            if (PendingCount < maxCount && PendingBytes <= maxBytes)
            {
                return;
            }
            // Only when IsWithinSeconds returns true for lastCollect and 60 seconds does
            // ForceCollect run below.
            bool due = global::MathUtilities.MathExtensions.IsWithinSeconds(lastCollect, 60d);
            // Writes a log line with the pending count, the byte total formatted by hUM.aUs.T2qt,
            // the seconds since the last collection and a message picked by due.
            if (OXk.DebugSettings.RunDebug)
            {
                string arg = string.Format(Encoding.UTF8.GetString(Convert.FromBase64String("7Jy8IOygleumrCigwLCB7MH0gS0IpIOyDne2ZnOutvOydtCDso7zquLDsoIHsnLzroZwg6rCQ7IaM65CY7JeI7Iq164uI64ukLiDshJzrooXslYjsiqTtgazroaTrpbwg7Iuc7J6R7ZWp64uI64ukOiB7MH0sIHsxfSBNQikg66K87IKs7JqVIOygnOqxsCANCg==")), PendingCount, hUM.aUs.T2qt(PendingBytes, false));
                string text = Encoding.UTF8.GetString(Convert.FromBase64String("6rCA7IWcIOqwkuyeheqykCAnMH0nIOyymOumrCDsoJzqsbAgKHsyfSkg"));
                object obj = global::MathUtilities.MathExtensions.SecondsSince(lastCollect);
                string text2;
                if (due)
                {
                    text2 = Encoding.UTF8.GetString(Convert.FromBase64String("7J6l67mEIOqwkuyeheqykSA="));
                }
                else
                {
                    text2 = Encoding.UTF8.GetString(Convert.FromBase64String("7J2462CYIOqwkuyeheqykSA="));
                }
                OXk.DebugSettings.AppendLine(arg + string.Format(text, obj, text2), true);
            }
            if (due)
            {
                ForceCollect();
            }
            // Reset even when no collection ran, so counting starts over from this call.
            PendingCount = 0L;
            PendingBytes = 0L;
            lastCollect = DateTime.Now;
        }
    }
}
