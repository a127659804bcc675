/*
 * Turns a key-remapping text file into a dictionary from source key chords to target chords. Parse
 * scans the stream one character at a time. It builds the source chord until a '::' separator and
 * the target chord after it, and stores the pair at each newline; Load only opens the path for it.
 * A chord ORs together bracketed enum names, '^' for Control, '~' for Alt and printable characters
 * used as key codes. Errors come back as a line-numbered string with a null result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quaratia.Constants;

namespace KeyMapping
{
    public abstract class KeyMapFile
    {
        public static Dictionary<AxKeys, AxKeys> Load(object path, out string error)
        {
            FileStream fileStream = File.OpenRead((string)path);
            Dictionary<AxKeys, AxKeys> result = Parse(fileStream, out error);
            fileStream.Close();
            return result;
        }

        public static Dictionary<AxKeys, AxKeys> Parse(object stream, out string error)
        {
            Dictionary<AxKeys, AxKeys> dictionary = new Dictionary<AxKeys, AxKeys>();
            StreamReader streamReader = new StreamReader((Stream)stream, Encoding.UTF8);
            // source and target are the chords of the current line; isTarget turns true after
            // '::', choosing which chord later keys join.
            AxKeys source = AxKeys.None;
            bool isTarget = false;
            AxKeys target = AxKeys.None;
            int line = 1;
            try
            {
                while (!streamReader.EndOfStream)
                {
                    char c = (char)streamReader.Read();
                    switch (c)
                    {
                        case '\t':
                        case '\r':
                        case ' ':
                            break;
                        case '\n':
                            // A pair is stored only here, when a source exists and '::' was seen.
                            // So a last line without a trailing newline is dropped, 'A ::' maps A
                            // to None, and a repeated source throws.
                            if (source != 0 && isTarget)
                            {
                                if (dictionary.ContainsKey(source))
                                {
                                    throw new Exception("이미 추가된 키를 또 추가할 수 없습니다.");
                                }
                                dictionary.Add(source, target);
                            }
                            target = AxKeys.None;
                            source = AxKeys.None;
                            isTarget = false;
                            line++;
                            break;
                        case '#':
                            {
                                // Reads through the newline itself and counts the line, so the
                                // newline case is not reached for a comment line.
                                int next;
                                do
                                {
                                    next = streamReader.Read();
                                }
                                while (next != '\n' && next != -1);
                                line++;
                                break;
                            }
                        case ':':
                            // ':' must be doubled; 58 is the code of ':'.
                            if ((ushort)streamReader.Read() != 58)
                            {
                                throw new Exception("키배열파일에 :의 갯수가 이상합니다. '장치 : 키'로 입력해야 합니다.");
                            }
                            isTarget = true;
                            break;
                        case '[':
                            if (!isTarget)
                            {
                                source |= ReadKeyName(streamReader);
                            }
                            else
                            {
                                target |= ReadKeyName(streamReader);
                            }
                            break;
                        case '^':
                            if (!isTarget)
                            {
                                source |= AxKeys.Control;
                            }
                            else
                            {
                                target |= AxKeys.Control;
                            }
                            break;
                        case '_':
                            // '^A :: _' maps Control+A to itself; '_' does nothing before '::' or
                            // once a target key is set.
                            if (source != 0 && target == AxKeys.None && isTarget)
                            {
                                target = source;
                            }
                            break;
                        case '~':
                            if (!isTarget)
                            {
                                source |= AxKeys.Alt;
                            }
                            else
                            {
                                target |= AxKeys.Alt;
                            }
                            break;
                        default:
                            {
                                // Upper-casing makes 'a' and 'A' both code 65; anything outside
                                // printable ASCII 33 to 126 throws.
                                int code = c.ToString().ToUpper()[0];
                                if (code >= 33 && code <= 126)
                                {
                                    if (!isTarget)
                                    {
                                        source = (AxKeys)((int)source | code);
                                    }
                                    else
                                    {
                                        target = (AxKeys)((int)target | code);
                                    }
                                    break;
                                }
                                throw new Exception(string.Format("알 수 없는 문자입니다 : {0}", c));
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from Enum.Parse, is reported with the current line
                // number, and the partial dictionary is discarded.
                error = $"{line}번째 라인에서 오류가 발생했습니다. :\n{ex.Message}";
                return null;
            }
            streamReader.Close();
            error = null;
            return dictionary;
        }

        /// <summary>
        /// Collects characters up to ']' or end of stream and parses them as an AxKeys name; the
        /// parse is case-sensitive, and an unknown name such as 'Foo' throws.
        /// </summary>
        private static AxKeys ReadKeyName(object reader)
        {
            TextReader textReader = (TextReader)reader;
            StringBuilder stringBuilder = new StringBuilder();
            int c = textReader.Read();
            while (c != ']' && c != -1)
            {
                stringBuilder.Append((char)c);
                c = textReader.Read();
            }
            return (AxKeys)Enum.Parse(typeof(AxKeys), stringBuilder.ToString());
        }
    }
}
