using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SharpDX;
using SharpDX.DirectWrite;
using System.IO.MemoryMappedFiles;

namespace AxEngine.Design.Modules.Views
{
    /// <summary>
    /// Enumerates font files from a list of file names.
    /// </summary>
    /// <seealso cref="CallbackBase" />
    /// <seealso cref="FontFileEnumerator" />
    public class WpfFontFileEnumerator : CallbackBase, FontFileEnumerator
    {
        public WpfFontFileEnumerator(Factory factory, IEnumerable<string> fileNames)
        {
            this.factory = factory;
            fileNameEnumerator = fileNames.GetEnumerator();
        }

        private FontFile currentFontFile;
        /// <summary>
        /// Gets or sets the currently enumerated font file.
        /// </summary>
        /// <value>
        /// The currently enumerated font file.
        /// </value>
        public FontFile CurrentFontFile
        {
            get
            {
                return currentFontFile;
            }
            set
            {
                currentFontFile = value;
            }
        }
        /// <summary>
        /// These are kept for the enumerator's whole life because each MoveNext call needs both to
        /// create the next font file.
        /// </summary>
        private Factory factory;
        private IEnumerator<string> fileNameEnumerator;

        /// <summary>
        /// Moves to the next available element.
        /// </summary>
        /// <returns><value>true</value> if we have successfully moved.</returns>
        public bool MoveNext()
        {
            // The file name sequence is read lazily, one name per call, so an empty sequence
            // yields no font files and MoveNext returns false at once.
            bool moved = fileNameEnumerator.MoveNext();
            // A new font file is created for each file name as the enumerator advances; once the
            // names run out, the current font file is set to null.
            CurrentFontFile = moved ? new FontFile(factory, fileNameEnumerator.Current) : null;
            return moved;
        }
    }
}
