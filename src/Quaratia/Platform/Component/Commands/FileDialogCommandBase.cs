/*
 * Carries shared file-dialog settings and parses the Filter string, which alternates display names
 * and patterns separated by '|'. Extensions and FilterTypes both read the split parts through
 * TryGetFilterParts and return empty lists when the filter is null or malformed. ShowDialog passes
 * the whole object to the dialog implementation, which reads these settings.
 */
using Quaratia.Platform;
using System.Collections.Generic;
using System;

namespace Quaratia.Platform.Component.Commands
{
	public abstract class FileDialogCommandBase
	{
		protected FileDialogCommandBase() { }

		private string title;
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		private string filter;
		public string Filter
		{
			get { return filter; }
			private set { filter = value; }
		}

		private int filterIndex;
		public int FilterIndex
		{
			get { return filterIndex; }
			set { filterIndex = value; }
		}

		/// <summary>
		/// Arguments alternate name and pattern: SetFilter("Text", "*.txt;*.log", "All", "*.*")
		/// gives "Text|*.txt;*.log|All|*.*".
		/// </summary>
		public void SetFilter(params string[] namesAndExts)
		{
			this.Filter = string.Join("|", namesAndExts);
		}

		public IEnumerable<string> Extensions
		{
			get
			{
				List<string> extensions = new List<string>();
				string[] parts;
				if (!TryGetFilterParts(out parts))
				{
					return extensions;
				}
				// Odd indices hold patterns. With the example filter this yields "txt", "log" and
				// "", because trimming "*.*" removes every character.
				for (int i = 1; i < parts.Length; i += 2)
				{
					string pattern = parts[i];
					if (pattern.Contains(";"))
					{
						foreach (string item in pattern.Split(';'))
						{
							extensions.Add(TrimExtension(item));
						}
					}
					else
					{
						extensions.Add(TrimExtension(pattern));
					}
				}
				return extensions;
			}
		}

		public IEnumerable<Tuple<string, string>> FilterTypes
		{
			get
			{
				List<Tuple<string, string>> types = new List<Tuple<string, string>>();
				string[] parts;
				if (!TryGetFilterParts(out parts))
				{
					return types;
				}
				// The loop is safe to read parts[i + 1] because TryGetFilterParts guarantees an
				// even count. Only the first pattern of each group is kept, giving ("Text","txt")
				// and ("All","").
				for (int i = 0; i < parts.Length; i += 2)
				{
					string pattern = parts[i + 1];
					string first = pattern.Contains(";") ? pattern.Split(';')[0] : pattern;
					types.Add(Tuple.Create(parts[i], TrimExtension(first)));
				}
				return types;
			}
		}

		private bool TryGetFilterParts(out string[] parts)
		{
			parts = new string[0];
			if (this.Filter == null)
			{
				return false;
			}
			parts = this.Filter.Split('|');
			if (parts.Length < 2)
			{
				return false;
			}
			// A null filter, a single part or an odd number of parts all count as unusable, and
			// the callers then return empty lists.
			return parts.Length % 2 == 0;
		}

		private static string TrimExtension(string value)
		{
			// Strips leading and trailing '*', '.' and spaces only, so "*.tar.gz" becomes
			// "tar.gz".
			return value.Trim('*', '.', ' ');
		}

		public AxDialogResult ShowDialog()
		{
			return DialogApiImpl.Instance.DoShowDialog(this);
		}
	}
}
