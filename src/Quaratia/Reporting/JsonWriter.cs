/*
 * Turns strings, dictionaries, string-keyed pair sequences and other enumerables into JSON text.
 * ToJson(object) picks a shape by type test, and PropertyList and ArrayList call back into it for
 * every key, value and element, so nested collections become nested JSON objects and arrays. Any
 * value that fits none of these shapes, including numbers, booleans and null, ends in an
 * InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Quaratia.Reporting
{
    public class JsonWriter
    {
        /// <summary>
        /// Private, so the type is used only through its static members.
        /// </summary>
        private JsonWriter()
        {
        }

        private static string PropertyList(IEnumerable<KeyValuePair<string, object>> list)
        {
            StringBuilder writer = new StringBuilder();

            writer.Append("{");
            // A comma goes before each item but the first, so an empty sequence gives "{}" and one
            // pair gives no comma at all.
            bool addComma = false;
            foreach (KeyValuePair<string, object> listItem in list)
            {
                if (addComma)
                    writer.Append(",");
                else
                    addComma = true;

                // Keys go through ToJson(object), which sends a string key on to the escaping
                // overload.
                writer.Append(ToJson(listItem.Key));
                writer.Append(":");
                writer.Append(ToJson(listItem.Value));
            }
            writer.Append("}");
            return writer.ToString();
        }

        private static string ArrayList(IEnumerable list)
        {
            StringBuilder writer = new StringBuilder();

            writer.Append("[");
            bool addComma = false;
            foreach (object listItem in list)
            {
                if (addComma)
                    writer.Append(",");
                else
                    addComma = true;

                writer.Append(ToJson(listItem));
            }
            writer.Append("]");
            return writer.ToString();
        }

        private static IEnumerable<KeyValuePair<string, object>> EnumerateEntries(IDictionary dictionary)
        {
            foreach (DictionaryEntry entry in dictionary)
                yield return new KeyValuePair<string, object>((string)entry.Key, entry.Value);
        }

        public static string ToJson(object value)
        {
            // Tested first because string also implements IEnumerable and would otherwise be
            // written as an array of chars, each of which would then throw.
            string stringValue = value as string;
            if (stringValue != null)
                return ToJson(stringValue);

            // check for hashtable first, because it implements IEnumerable
            IDictionary dict = value as IDictionary;
            if (dict != null)
                return PropertyList(EnumerateEntries(dict));

            IEnumerable<KeyValuePair<string, object>> props = value as IEnumerable<KeyValuePair<string, object>>;
            if(props != null)
                return PropertyList(props);

            IEnumerable properties = value as IEnumerable;
            if (properties != null)
                return ArrayList(properties);

            throw new InvalidCastException("The json writer doesn't know how to write the specified value");
        }

        private static string ToJson(string text)
        {
            StringBuilder builder = new StringBuilder(text);
            // Escaping backslashes after the quote step would double the backslash added before
            // each quote; in this order a"b becomes "a\"b".
            builder.Replace("\\", "\\\\");                 // this needs to be first
            builder.Replace("\"", "\\\"");                 // quote
            builder.Replace("\n", "\\n");                  // newline
            builder.Replace("\r", "\\r");                  // carriage return
            builder.Replace("\t", "\\t");                  // tab

            return string.Format("\"{0}\"", builder);
        }
    }
}
