/*
 * Parses mapping lines of the form source :: target into a dictionary between AxKeys values. Read
 * scans one character at a time, OR-ing keys into the source until '::' and into the target after
 * it, and commits the pair at each newline. Any exception is caught and returned as an error text
 * carrying the current line number, with null in place of the dictionary.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
namespace wIIJ {

	public abstract class KeyMappingReader {

		private static KeyMappingReader instance;

		/// <summary>
		/// The stream is closed after Read returns, whether Read succeeded or returned null; an
		/// exception from OpenRead itself is not caught here.
		/// </summary>
		public static System.Collections.Generic.Dictionary<Quaratia.Constants.AxKeys, Quaratia.Constants.AxKeys> ReadFile (object path, out string error) {
			var stream = System.IO.File.OpenRead((string)path);
			var mappings = Read(stream, out error);
			((System.IO.Stream)stream).Close();
			return mappings;
		}
		public static System.Collections.Generic.Dictionary<Quaratia.Constants.AxKeys, Quaratia.Constants.AxKeys> Read (object stream, out string error) {
			var mappings = new System.Collections.Generic.Dictionary<Quaratia.Constants.AxKeys, Quaratia.Constants.AxKeys>();
			var reader = new System.IO.StreamReader((System.IO.Stream)stream, System.Text.Encoding.UTF8);
			Quaratia.Constants.AxKeys source = Quaratia.Constants.AxKeys.None;
			bool isTarget = false;
			var target = Quaratia.Constants.AxKeys.None;
			int line = 1;
			try {
				while (!reader.EndOfStream) {
					char ch = (char)((System.IO.TextReader)reader).Read();
					switch (ch) {
					case '\t':
					case '\r':
					case ' ':
						break;
					case '\n':
						// A pair is added only when the source is nonzero and '::' appeared, so a
						// blank line or a source-only line adds nothing. A repeated source throws,
						// which the catch reports against this line.
						if ((int)source != 0 && isTarget) {
							if (mappings.ContainsKey(source)) {
								throw new System.Exception(lLQ0.ELQe.ULf1(256970));
							}
							mappings.Add(source, target);
						}
						target = (Quaratia.Constants.AxKeys)0;
						source = (Quaratia.Constants.AxKeys)0;
						isTarget = false;
						line++;
						break;
					case '#':
						while (true) {
							int next = ((System.IO.TextReader)reader).Read();
							if (next == '\n' || next == -1) {
								break;
							}
						}
						// The comment loop consumed its newline, so the line count advances here
						// instead.
						line++;
						break;
					case ':':
						if (((System.IO.TextReader)reader).Read() != ':') {
							throw new System.Exception(lLQ0.ELQe.ULf1(257012));
						}
						isTarget = true;
						break;
					case '[':
						if (!isTarget) {
							source |= ReadKeyName(reader);
						} else {
							target |= ReadKeyName(reader);
						}
						break;
					case '^':
						if (!isTarget) {
							source |= Quaratia.Constants.AxKeys.Control;
						} else {
							target |= Quaratia.Constants.AxKeys.Control;
						}
						break;
					case '_':
						// Only fills an empty target after '::' from a nonzero source, so a :: _
						// maps A to A.
						if ((int)source != 0 && target == Quaratia.Constants.AxKeys.None && isTarget) {
							target = source;
						}
						break;
					case '~':
						if (!isTarget) {
							source |= Quaratia.Constants.AxKeys.Alt;
						} else {
							target |= Quaratia.Constants.AxKeys.Alt;
						}
						break;
					default:
						// Letters are uppercased and the character code is OR'ed in, so 'a' adds
						// 65, and 'a' then 'b' give 65 | 66 = 67. Codes outside '!' to '~' (33 to
						// 126) throw.
						int code = ch.ToString().ToUpper()[0];
						if (code >= '!' && code <= '~') {
							if (!isTarget) {
								source = (Quaratia.Constants.AxKeys)((int)source | code);
							} else {
								target = (Quaratia.Constants.AxKeys)((int)target | code);
							}
						} else {
							throw new System.Exception(string.Format(lLQ0.ELQe.ULf1(257058), ch));
						}
						break;
					}
				}
			} catch (System.Exception ex) {
				error = string.Format(lLQ0.ELQe.ULf1(242736), line, ex.Message);
				return null;
			}
			((System.IO.TextReader)reader).Close();
			error = null;
			return mappings;
		}
		/// <summary>
		/// Reads up to ']' and parses the text as an AxKeys member name. End of stream throws
		/// EndOfStreamException, and an unknown or empty name makes Enum.Parse throw; both are
		/// reported through Read's catch.
		/// </summary>
		private static Quaratia.Constants.AxKeys ReadKeyName (object reader) {
			var name = new System.Text.StringBuilder();
			int next = ((System.IO.TextReader)reader).Read();
			while (next != ']') {
				if (next == -1) {
					throw new System.IO.EndOfStreamException();
				}
				name.Append((char)next);
				next = ((System.IO.TextReader)reader).Read();
			}
			return (Quaratia.Constants.AxKeys)System.Enum.Parse(typeof(Quaratia.Constants.AxKeys), name.ToString());
		}
		internal static bool HasNoInstance () {
			return instance == null;
		}

		internal static KeyMappingReader GetInstance () {
			return instance;
		}
	}
}
