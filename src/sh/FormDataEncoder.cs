/*
 * Turns strings, dictionaries, key/value sequences and other enumerables into a quoted, JSON-like
 * text form. The public Encode(object) dispatches on runtime type to private overloads, which call
 * back into it for each element or value, so nested collections are encoded recursively. Strings
 * get selected percent-escapes and surrounding double quotes; anything else throws
 * InvalidCastException.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace sh
{
    public class FormDataEncoder
    {
        /// <summary>
        /// The private constructor blocks instantiation, so only the static Encode is usable.
        /// </summary>
        private FormDataEncoder() { }

        /// <summary>
        /// Escapes only these six characters. For example "a(b" becomes "a%28b" and is returned as
        /// "\"a%28b\"". A null input returns null.
        /// </summary>
        private static string Encode(string value)
        {
            if (value == null)
                return null;

            var escaped = new StringBuilder(value);
            // Replacing "%" first keeps the "%" of the later escapes from being escaped again into
            // "%25".
            escaped.Replace("%", "%25");
            escaped.Replace("!", "%21");
            escaped.Replace("*", "%2A");
            escaped.Replace("'", "%27");
            escaped.Replace("(", "%28");
            escaped.Replace(")", "%29");

            return string.Format("\"{0}\"", escaped);
        }

        public static string Encode(object something)
        {
            // Order matters: string and IDictionary are themselves IEnumerable, so they must be
            // tested before the general IEnumerable case. A null argument matches no test and
            // throws.
            if (something is string)
                return Encode((string)something);

            if (something is IDictionary)
                return Encode(FormData((IDictionary)something));

            if (something is IEnumerable<KeyValuePair<string, object>>)
                return Encode((IEnumerable<KeyValuePair<string, object>>)something);

            if (something is IEnumerable)
                return Encode((IEnumerable)something);

            throw new InvalidCastException();
        }

        /// <summary>
        /// Produces "[a, b]" with each element encoded through Encode(object); an empty sequence
        /// gives "[]".
        /// </summary>
        private static string Encode(IEnumerable enumerable)
        {
            var data = new StringBuilder();
            data.Append("[");
            var first = true;
            foreach (var val in enumerable)
            {
                if (first)
                    first = false;
                else
                    data.Append(", ");

                data.Append(Encode(val));
            }
            data.Append("]");
            return data.ToString();
        }

        /// <summary>
        /// Produces {key:value, ...}; ["k"]="v" gives "{\"k\":\"v\"}". Keys use the string
        /// overload, so a null key adds nothing, while values go through Encode(object), where a
        /// null value throws.
        /// </summary>
        private static string Encode(IEnumerable<KeyValuePair<string, object>> nvpairs)
        {
            var data = new StringBuilder();
            data.Append("{");
            var first = true;
            foreach (var pair in nvpairs)
            {
                if (first)
                    first = false;
                else
                    data.Append(", ");

                data.Append(Encode(pair.Key));
                data.Append(":");
                data.Append(Encode(pair.Value));
            }
            data.Append("}");

            return data.ToString();
        }

        /// <summary>
        /// Lazy: each key is cast to string only during enumeration, so a non-string key throws
        /// InvalidCastException inside the encoding loop.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> FormData(IDictionary dictionary)
        {
            var enumerator = dictionary.GetEnumerator();
            while (enumerator.MoveNext())
                yield return new KeyValuePair<string, object>(
                    (string)enumerator.Entry.Key, enumerator.Entry.Value);
        }
    }
}
