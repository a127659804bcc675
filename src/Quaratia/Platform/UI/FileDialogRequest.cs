/*
 * Describes a file dialog by its title and a pipe-joined filter of alternating display names and
 * extension patterns, then passes itself to the dialog service to be shown. GetExtensions and
 * GetNamesExts both parse the filter through TryGetFilterParts. They return an empty result unless
 * the filter splits into an even number of parts, at least two.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Platform.UI
{
    public abstract class FileDialogRequest
    {
        public string Title { get; set; }

        public string Filter { get; private set; }

        public int FilterIndex { get; set; }

        public void SetFilter(params string[] namesAndExts)
        {
            // Arguments go in as name and pattern pairs, so ("Text", "*.txt;*.log") joins to
            // "Text|*.txt;*.log".
            Filter = string.Join("|", namesAndExts);
        }

        public IEnumerable<string> GetExtensions()
        {
            var extensions = new List<string>();
            if (!TryGetFilterParts(out var parts))
            {
                return extensions;
            }

            // Patterns sit at the odd indexes; each one split on ";" is cleaned and added, so
            // "*.txt;*.log" gives "txt" and "log".
            for (var i = 1; i < parts.Length; i += 2)
            {
                var exts = parts[i];
                if (exts.Contains(";"))
                {
                    foreach (var ext in exts.Split(';'))
                    {
                        extensions.Add(CleanExtension(ext));
                    }
                }
                else
                {
                    extensions.Add(CleanExtension(exts));
                }
            }

            return extensions;
        }

        public IEnumerable<Tuple<string, string>> GetNamesExts()
        {
            var namesExts = new List<Tuple<string, string>>();
            if (!TryGetFilterParts(out var parts))
            {
                return namesExts;
            }

            for (var i = 0; i < parts.Length; i += 2)
            {
                var exts = parts[i + 1];
                // Only the first pattern of each group is kept, which pairs "Text" with "txt".
                var ext = exts.Contains(";") ? exts.Split(';')[0] : exts;
                namesExts.Add(Tuple.Create(parts[i], CleanExtension(ext)));
            }

            return namesExts;
        }

        private bool TryGetFilterParts(out string[] parts)
        {
            parts = new string[0];
            if (Filter == null)
            {
                return false;
            }

            parts = Filter.Split('|');
            if (parts.Length < 2)
            {
                return false;
            }

            // An odd count means some name has no pattern, so the whole filter is treated as
            // unusable rather than read in part.
            return parts.Length % 2 == 0;
        }

        private static string CleanExtension(object value)
        {
            // Asterisks, dots and spaces are trimmed from both ends, so " *.txt" becomes "txt" and
            // "*.*" becomes empty.
            return ((string) value).Trim('*', '.', ' ');
        }

        public Quaratia.Platform.AxDialogResult ShowAxDialog()
        {
          // The request itself is handed to the DialogService instance, which returns the dialog
          // result.
          return DialogService.GetInstance().Show(this);
        }
    }
}
