using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using sPO;

namespace enz
{
    /// <summary>
    /// Reads a service response (a JSON object) into a map, as Ewx.Rws.SendForm needs it: nested
    /// objects become maps, arrays lists, and other values plain ones (build A: jO3Q.OO3o.sO3f).
    /// Text before the first opening brace is skipped. As in build A's reader, text that looks
    /// like a date stays text and whole numbers come back as int, since callers unbox them so.
    /// </summary>
    public static class lnm
    {
        public static LPv<string, object> rsfZ(string json)
        {
            JsonTextReader reader = new JsonTextReader(new StringReader(json.Substring(json.IndexOf('{')))) { DateParseHandling = DateParseHandling.None };
            return (LPv<string, object>)ToValue(JToken.ReadFrom(reader));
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
            if (token.Type == JTokenType.Integer)
            {
                return (int)token;
            }
            return ((JValue)token).Value;
        }
    }
}
