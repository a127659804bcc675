using SharpDX;
using SharpDX.DirectWrite;
using System.Collections.Concurrent;
using System.IO.MemoryMappedFiles;
using System.Reflection;

namespace AxEngine.Design.Modules.Views
{
    /// <summary>
    /// Implements font collection loader.
    /// </summary>
    /// <seealso cref="FontCollectionLoader" />
    public class WpfFontCollectionLoader : CallbackBase, FontCollectionLoader
    {
        public WpfFontCollectionLoader()
        {
        }

        /// <summary>
        /// Creates the enumerator from key.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <param name="collectionKey">The collection key.</param>
        /// <returns>The font file enumerator.</returns>
        public unsafe FontFileEnumerator CreateEnumeratorFromKey(Factory factory, DataPointer collectionKey)
        {
            // The collection key is read as a 4-byte integer, so the caller must pass a key buffer
            // holding at least one int.
            int key = *(int*)(void*)collectionKey.Pointer;
            // The integer key selects the list of font file names to enumerate; an unknown key
            // makes the lookup fail here.
            return new WpfFontFileEnumerator(factory, urTp.SrTM.JIIc().CollectionFontNames[key]);
        }
    }
}
