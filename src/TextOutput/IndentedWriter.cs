/*
 * Writes text through a TextWriter with an indentation prefix that Indent and Outdent change in
 * two-space steps. WriteIndented puts the prefix after inner newlines but not before the first
 * line, so callers use WriteIndent there.
 */
using System;
using System.IO;
using System.Text;

namespace TextOutput
{
	public class IndentedWriter
	{
		private readonly TextWriter writer;
		private string indent;

		public IndentedWriter(TextWriter writer)
		{
			indent = "";
			this.writer = writer;
			// Uses "\n" so WriteLineChar ends lines the same way that WriteIndented scans for.
			this.writer.NewLine = "\n";
		}

		public void Indent()
		{
			indent += "  ";
		}

		public void Outdent()
		{
			// On an empty prefix, Remove gets a negative start index and throws.
			indent = indent.Remove(indent.Length - ("  ").Length);
		}

		public void WriteChar(char c)
		{
			writer.Write(c);
		}

		public void WriteLineChar(char c)
		{
			writer.WriteLine(c);
		}

		public void WriteIndent()
		{
			writer.Write(indent);
		}

		public void Write(string s)
		{
			writer.Write(s);
		}

		public void WriteIndented(string format, params object[] vals)
		{
			if (format.Length == 0)
			{
				return;
			}

			StringBuilder strBld = new StringBuilder(format.Length * 2);

			if (vals.Length == 0)
			{
				strBld.Append(format);
			}
			else
			{
				strBld.AppendFormat(format, vals);
			}

			int i = strBld.Length - 1;

			// Example: "a\nb\n\n" stops at 'b' (index 2), giving "a\n  b\n\n", so trailing
			// newlines get no prefix.
			while (i >= 0 && strBld[i] == '\n')
			{
				--i;
			}
			
			strBld.Replace("\n", "\n" + indent, 0, i + 1);
			writer.Write(strBld.ToString());
		}

		public void WriteLine(string format = "", params object[] vals)
		{
			if (format.Length > 0)
			{
				WriteIndented(format, vals);
			}

			writer.Write('\n');
		}

		public void Close()
		{
			writer.Close();
		}
	}
}
