/*
 * Immutable history record whose constructor converts the timestamp to local time; ToLocalTime
 * treats a value of Unspecified kind as UTC.
 */
using System;

namespace Quaratia.Repository.Serialization
{
    public class HistoryEntryViewBag
    {
        public HistoryEntryViewBag(string message, DateTime timestamp, string guid, string userName)
        {
            Message = message;
            Timestamp = timestamp.ToLocalTime();
            Guid = guid;
            UserName = userName;
        }

        public string Message { get; }
        public string Guid { get; }
        public string UserName { get; }
        public DateTime Timestamp { get; }
    }
}
