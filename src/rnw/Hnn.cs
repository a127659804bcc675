using System.Collections.Generic;
using Newtonsoft.Json;

namespace rnw
{
    /// <summary>
    /// Build C's JSON helper for the ping report: PingInfo.Serialize hands it the report's fields,
    /// every value already a string, and posts the text it returns. Build A's twin is
    /// fO3E.FO3G.HO3m (called from AppEvent.ToJson).
    /// </summary>
    public static class Hnn
    {
        /// <summary>The dictionary as one JSON object, one string property per entry.</summary>
        public static string osfI(Dictionary<string, string> values)
        {
            return JsonConvert.SerializeObject(values);
        }
    }
}
