/*
 * Parses a JSON-like text into nested values: objects become cVJj<string, object> maps, arrays
 * become List<object>, strings stay strings, digit runs become int, and literals become null, true
 * or false. Each parser takes the text as a char array boxed in object plus a start index, and
 * returns (or sets through an out parameter) the index just past what it consumed, so the caller
 * continues from there. sO3f enters at the first '{', and ParseValue picks the parser from the
 * first character, recursing through ParseObject and ParseArray for nesting.
 */
namespace jO3Q {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using VVJB;
    
    
    public abstract class OO3o {
        
        /// <summary>
        /// Skips everything before the first '{', then fills the result starting at the character
        /// after it, so the input must contain an object.
        /// </summary>
        public static cVJj<string, object> sO3f(object json) {
            cVJj<string, object> result = new cVJj<string, object>();
            char[] chars = ((string)(json)).ToCharArray();
            int position = 0;
            while ( (chars[position] != '{')) {
                position =  (position + 1);
            }
            ParseObject(result, chars, (position + 1));
            return result;
        }
        /// <summary>
        /// The first character picks the branch; anything that is not a quote, bracket, brace or
        /// one of the three literals goes to ParseNumber.
        /// </summary>
        private static object ParseValue(object chars, int start, out int end) {
            char[] text = ((char[])(chars));
            int next =  (start + 1);
            char first = text[start];
            if ((first == '\"')) {
                return ParseString(chars, next, out end);
            }
            if ((first == '[')) {
                List<object> list;
                end = ParseArray(out list, chars, next);
                return list;
            }
            if ((first == '{')) {
                cVJj<string, object> map = new cVJj<string, object>();
                end = ParseObject(map, chars, next);
                return map;
            }
            // The literal checks run against a string built from the whole array, and each has a
            // length check so Substring stays in range near the end of the text.
            string source = new string(text);
            if (((source.Length >= (start + 4)) && (source.Substring(start, 4) == "null"))) {
                end =  (start + 4);
                return null;
            }
            if (((source.Length >= (start + 4)) && (source.Substring(start, 4) == "true"))) {
                end =  (start + 4);
                return true;
            }
            if (((source.Length >= (start + 5)) && (source.Substring(start, 5) == lLQ0.ELQe.ULf1(61196)))) {
                end =  (start + 5);
                return false;
            }
            return ParseNumber(chars, start, out end);
        }
        /// <summary>
        /// Expects position just after '{' and returns the index after the closing '}'; each key is
        /// read from the quote found after whitespace, and the scan then moves forward to the
        /// colon.
        /// </summary>
        private static int ParseObject(cVJj<string, object> target, object chars, int position) {
            for (;;) {
                position = SkipWhitespace(chars, position);
                if ((((char[])(chars))[position] == '}')) {
                    break;
                }
                string key = ParseString(chars, (position + 1), out position);
                while ( (((char[])(chars))[position] != ':')) {
                    position =  (position + 1);
                }
                position =  (position + 1);
                position = SkipWhitespace(chars, position);
                target[key] = ParseValue(chars, position, out position);
                position = SkipWhitespace(chars, position);
                // After a value, a comma moves on to the next key and '}' ends the loop.
                if ((((char[])(chars))[position] == ',')) {
                    position =  (position + 1);
                }
                else if ((((char[])(chars))[position] == '}')) {
                    break;
                }
            }
            position =  (position + 1);
            return position;
        }
        /// <summary>
        /// Returns the index after ']'; an empty array exits at once because whitespace is skipped
        /// before the first check.
        /// </summary>
        private static int ParseArray(out List<object> list, object chars, int position) {
            list = new List<object>();
            position = SkipWhitespace(chars, position);
            while ( (((char[])(chars))[position] != ']')) {
                list.Add(ParseValue(chars, position, out position));
                position = SkipWhitespace(chars, position);
                if ((((char[])(chars))[position] == ',')) {
                    position =  (position + 1);
                }
                position = SkipWhitespace(chars, position);
            }
            position =  (position + 1);
            return position;
        }
        /// <summary>
        /// start is just past the opening quote, and a backslash makes the scan skip the next
        /// character: for a\"b" the escaped quote is stepped over and the loop stops at the final
        /// quote. The raw slice is then unescaped, and end is set past the closing quote.
        /// </summary>
        private static string ParseString(object chars, int start, out int end) {
            int position = start;
            while ( (((char[])(chars))[position] != '\"')) {
                if ((((char[])(chars))[position] == '\\')) {
                    position =  (position + 1);
                }
                position =  (position + 1);
            }
            string value = new string(((char[])(chars))).Substring(start, (position - start));
            value = value.Replace(lLQ0.ELQe.ULf1(226224), lLQ0.ELQe.ULf1(37130));
            value = value.Replace(lLQ0.ELQe.ULf1(226216), lLQ0.ELQe.ULf1(28650));
            // Each occurrence of the marker is replaced by the character its six-character
            // sequence encodes, and this repeats until none remain.
            while (value.Contains(lLQ0.ELQe.ULf1(406378))) {
                int index = value.IndexOf(lLQ0.ELQe.ULf1(406378), StringComparison.OrdinalIgnoreCase);
                string before = value.Substring(0, index);
                string after = value.Substring((index + 6));
                value = String.Concat(before, DecodeUnicodeEscape(value.Substring(index, 6)), after);
            }
            end =  (position + 1);
            return value;
        }
        private static string DecodeUnicodeEscape(object escape) {
            // Reads characters 2 to 5 as hexadecimal, so a sequence ending in 00e9 yields code
            // point 233, which is "é".
            return Char.ConvertFromUtf32(Convert.ToInt32(((string)(escape)).Substring(2, 4), 16));
        }
        /// <summary>
        /// Reads only a run of digits into an int, for example "42": 0*10+4=4, then 4*10+2=42. end
        /// stops at the first non-digit.
        /// </summary>
        private static object ParseNumber(object chars, int start, out int end) {
            int position = start;
            int number = 0;
            while (char.IsNumber(((char[])(chars))[position])) {
                number =  (number * 10);
                number =  (number + (((char[])(chars))[position] - '0'));
                position =  (position + 1);
            }
            end = position;
            return number;
        }
        /// <summary>
        /// Returns the first non-whitespace index at or after position.
        /// </summary>
        private static int SkipWhitespace(object chars, int position) {
            while (char.IsWhiteSpace(((char[])(chars))[position])) {
                position =  (position + 1);
            }
            return position;
        }
    }
}
