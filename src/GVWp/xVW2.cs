using System;
using System.Collections.Generic;

namespace GVWp
{
    /// <summary>
    /// Error raised when a connector's route cannot be rebuilt (Connector.CreateSegments): it wraps
    /// the original error, takes over its message, and carries the route's points and notes
    /// (GetPathFinderParams) in Data, so that a report of the error shows how to reproduce it.
    /// </summary>
    [Serializable]
    public class xVW2 : Exception
    {
        public xVW2(Exception innerException, Dictionary<string, string> parameters)
            : base(innerException.Message, innerException)
        {
            foreach (var entry in parameters)
            {
                Data[entry.Key] = entry.Value;
            }
        }
    }
}
