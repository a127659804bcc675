/*
 * Extension methods that cast the receiver to a Newtonsoft.Json JsonWriter and write JSON through
 * it. BeginObject and BeginArray write the opening token at once and return a YVS5.dVSP built
 * around a lambda that writes the matching closing token, so using blocks can mirror the JSON
 * nesting.
 */
using System;

namespace JVZ7
{
    public static class BVZk
    {
        public static IDisposable BeginObject(this object a)
        {
            var writer = (Newtonsoft.Json.JsonWriter)a;
            writer.WriteStartObject();
            return new YVS5.dVSP(() => { writer.WriteEndObject(); }, null);
        }

        public static IDisposable BeginArray(this object a)
        {
            var writer = (Newtonsoft.Json.JsonWriter)a;
            writer.WriteStartArray();
            return new YVS5.dVSP(() => { writer.WriteEndArray(); }, null);
        }

        public static void WriteStringProperty(this object a, object b, object c, bool d = false)
        {
            // A null value is skipped entirely, name included, unless d is set, in which case the
            // name is written with a JSON null.
            if (c != null || d)
            {
                ((Newtonsoft.Json.JsonWriter)a).WritePropertyName((string)b);
                ((Newtonsoft.Json.JsonWriter)a).WriteValue((string)c);
            }
        }

        public static void WriteIntProperty(this object a, object b, int c)
        {
            ((Newtonsoft.Json.JsonWriter)a).WritePropertyName((string)b);
            ((Newtonsoft.Json.JsonWriter)a).WriteValue(c);
        }

        public static void WriteLongProperty(this object a, object b, long c)
        {
            ((Newtonsoft.Json.JsonWriter)a).WritePropertyName((string)b);
            ((Newtonsoft.Json.JsonWriter)a).WriteValue(c);
        }
    }
}
