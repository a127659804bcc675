using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using sPO;

namespace enz
{
    /// <summary>
    /// Reads a service response (a JSON object) into a map, as Ewx.Rws.SendForm needs it: nested
    /// objects become maps, arrays lists, and other values plain ones (build A: jO3Q.OO3o.sO3f).
    /// Text before the first opening brace is skipped.
    /// </summary>
    public static class lnm
    {
        public static LPv<string, object> rsfZ(string json)
        {
            return (LPv<string, object>)ToValue(JToken.Parse(json.Substring(json.IndexOf('{'))));
        }

        private static object ToValue(JToken token)
        {
            if (token is JObject obj)
            {
                LPv<string, object> map = new LPv<string, object>();
                foreach (JProperty property in obj.Properties())
                {
                    map[property.Name] = ToValue(property.Value);
                }
                return map;
            }
            if (token is JArray array)
            {
                List<object> list = new List<object>();
                foreach (JToken item in array)
                {
                    list.Add(ToValue(item));
                }
                return list;
            }
            return ((JValue)token).Value;
        }
    }
}
