/*
 * Tracks one pending upload: its hex value, status flags, creation time and upload task, with an
 * expiry check that runs 13 days 23 hours 50 minutes after creation.
 */
using System;
using System.Threading.Tasks;

namespace Quaratia.Platform.Storage.RevisionTracking {
    public class PreUploadInfo {
        public string HexValue { get; set; }
        public bool Uploaded { get; set; }
        public DateTime CreateTime { get; set; }
        public bool Trashed { get; set; }
        public Task UploadTask { get; set; }

        /// <summary>
        /// Adds that span to CreateTime and compares the result with DateTime.UtcNow; for example,
        /// a value created at 00:00 on day 0 is expired only after 23:50 on day 13.
        /// </summary>
        public bool Expired { get { var expireTime = CreateTime; expireTime = expireTime.Add(new TimeSpan(13, 23, 50, 0));
            return expireTime.CompareTo(DateTime.UtcNow) < 0; } }
    }
}
