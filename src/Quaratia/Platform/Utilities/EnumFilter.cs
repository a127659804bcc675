/*
 * Holds a file dialog filter of alternating display names and extension patterns joined by '|',
 * and parses it back. SetFilter builds the string. FileExtensions and NameAndExtensions both split
 * it through GetFileTypesAllowedForImport, and both return an empty list when the filter is
 * missing, too short or unpaired. ShowFileDialog passes the whole object to the platform UI
 * accessor.
 */
using System.Collections.Generic;

using Quaratia.Platform;

namespace Quaratia.Platform.Utilities {

    /// <summary>
    /// Handles the display filter for open dialog boxes.
    /// </summary>
    public abstract class EnumFilter {
        private string _title;
        private string _filter;
        private int _index;

        public string Title {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Returned string contains simple alternating
        /// NameToInclude|*.extension|NameToInclude2|*.ext2 etc.  For the windows
        /// file open dialog
        /// </summary>
        public string Filter { get => _filter; private set => _filter = value; }

        /// <summary>
        /// Controls the instial/default selection that the user is presented with
        /// in open dialog boxes
        /// </summary>
        public int DefaultSelectionIndex { get => _index; set => _index = value; }

        /// <summary>
        /// Generate a windows display file filter from stings
        /// </summary>
        public void SetFilter(params string[] namesAndExts) 
        {
            // SetFilter("Images", "*.png;*.jpg", "Text", "*.txt") gives
            // "Images|*.png;*.jpg|Text|*.txt". An odd number of arguments leaves a name without a
            // pattern, and both parsers then return empty.
            Filter = string.Join("|",namesAndExts);
        }

        public IEnumerable<string> FileExtensions {
            get {
                var extensions = new List<string>();
                string[] allowedFileExtensions;
                if (!GetFileTypesAllowedForImport(out allowedFileExtensions))
                {
                    return extensions;
                }
                // Starting at 1 and stepping by 2 visits only the pattern segments; the example
                // filter yields png, jpg and txt.
                for (int j = 1; j < allowedFileExtensions.Length; j += 2)
                {
                    string allowedFileExt = allowedFileExtensions[j];
                    // One display name may cover several ';'-separated patterns, and each of them
                    // becomes its own extension.
                    if (allowedFileExt.Contains(";"))
                    {
                        var allExtSplit = allowedFileExt.Split(';');
                        for (int i = 0; i < allExtSplit.Length; i++)
                        {
                            var ext = allExtSplit[i];
                            extensions.Add(StripExtension(ext));
                        }
                    }
                    else
                    {
                        extensions.Add(StripExtension(allowedFileExt));
                    }
                }
                return extensions;
            }
        }

        public IEnumerable<System.Tuple<string, string>> NameAndExtensions
        {
            get
            {
                var namesAndExtensions = new List<System.Tuple<string, string>>();
                string[] allowedFileExtensions;
                if (!GetFileTypesAllowedForImport(out allowedFileExtensions))
                {
                    return namesAndExtensions;
                }
                // Here each pair is read, but only the first pattern of a ';' list is kept, so the
                // example gives (Images, png) and (Text, txt).
                for (int j = 0; j < allowedFileExtensions.Length; j += 2)
                {
                    string allowedFileExt = allowedFileExtensions[j + 1];
                    string actual;
                    if (allowedFileExt.Contains(";"))
                    {
                        actual = allowedFileExt.Split(';')[0];                    
                    }
                    else
                    {
                        actual = allowedFileExt;
                    }
                    namesAndExtensions.Add(System.Tuple.Create(allowedFileExtensions[j], StripExtension(actual)));
                }
                return namesAndExtensions;
            }
        }

        private bool GetFileTypesAllowedForImport(out string[] allowedFileExtensions)
        {
            // Filter stays null until SetFilter has been called.
            if (Filter == null)
            {
                allowedFileExtensions = new string[0];
                return false;
            }
            allowedFileExtensions = Filter.Split(csFilterSeparator);
            // A filter with no '|' splits into a single segment, which cannot form a name and
            // pattern pair.
            if (allowedFileExtensions.Length < 2)
            {
                return false;
            }
            // An odd count means the last name has no pattern, so the whole filter is rejected.
            // Callers ignore the array whenever this returns false.
            return (allowedFileExtensions.Length%2 == 0);
        }

        /// <summary>
        /// Trims leading and trailing '*', '.' and spaces, so " *.png" becomes "png" and "*.*"
        /// becomes an empty string.
        /// </summary>
        private static string StripExtension(object a) => ((string) a).Trim('*', '.', ' ');

        public AxDialogResult ShowFileDialog()
        {
            // The result comes entirely from the platform UI accessor, which receives this
            // filter's settings.
            return AmCorePlatformUIAccessor.GetCorePlatformUIAccessor().ShowFileDialog(this);
        }

        /// <summary>
        /// GetFileTypesAllowedForImport splits on this character, which matches the "|" that
        /// SetFilter joins with.
        /// </summary>
        const char csFilterSeparator = '|';
    }
}
