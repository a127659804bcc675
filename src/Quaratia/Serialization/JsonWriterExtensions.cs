/*
 * Adds JsonWriter helpers, called on an object that is cast to Newtonsoft's JsonWriter. The scope
 * helpers write a start token and return a DisposableAction that wraps the matching end-token
 * call. The property helpers write a name followed by a value.
 */
using System;
using Newtonsoft.Json;
using Disposable = global::Disposables.DisposableAction;

namespace Quaratia.Serialization
{
    public static class JsonWriterExtensions
    {
        public static IDisposable WriteObjectScope(this object target)
        {
            var writer = target as JsonWriter;
            writer.WriteStartObject();
            // The closure holds the same writer, so the end token goes to the stream that received
            // the start token.
            return new Disposable(delegate
            {
                writer.WriteEndObject();
            }, null);
        }

        public static IDisposable WriteArrayScope(this object target)
        {
            var writer = target as JsonWriter;
            writer.WriteStartArray();
            return new Disposable(delegate
            {
                writer.WriteEndArray();
            }, null);
        }

        public static void WriteStringProperty(this object target, object name, object value, bool writeNull = false)
        {
            // A null value writes nothing, not even the property name, unless writeNull is true;
            // in that case a JSON null is written.
            if (((value != null) || (writeNull != false)))
            {
                (target as JsonWriter).WritePropertyName(name as string);
                (target as JsonWriter).WriteValue(value as string);
            }
        }

        public static void WriteIntProperty(this object target, object name, int value)
        {
            (target as JsonWriter).WritePropertyName(name as string);
            (target as JsonWriter).WriteValue(value);
        }

        public static void WriteLongProperty(this object target, object name, long value)
        {
            (target as JsonWriter).WritePropertyName(name as string);
            (target as JsonWriter).WriteValue(value);
        }

    }
}
