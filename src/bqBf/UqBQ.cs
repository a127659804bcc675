/*
 * A DirectWrite font file enumerator that walks a sequence of file paths lazily, creating a
 * FontFile for each path as MoveNext advances.
 */
namespace bqBf
{
    using dLvA;
    using SharpDX.DirectWrite;
    using System.Collections.Generic;
    
    public class UqBQ: global::SharpDX.CallbackBase, global::SharpDX.DirectWrite.FontFileEnumerator
    {
        
        private FontFile currentFontFile;

        private Factory factory;

        private IEnumerator<string> fontFilePaths;
        
        public FontFile CurrentFontFile
        {
            get
            {
                return this.currentFontFile;
            }
            set
            {
                this.currentFontFile = value;
            }
        }
        
        public UqBQ(Factory factory, IEnumerable<string> fontFilePaths)
        {
            DLvO.MTTr();
            
            this.factory = factory;
            // The enumerator is taken once here, so the sequence is walked a single time and
            // cannot be restarted.
            this.fontFilePaths = fontFilePaths.GetEnumerator();
        }
        
        public bool MoveNext()
        {
            // Each advance builds a new FontFile for the current path through the stored factory.
            bool hasNext = this.fontFilePaths.MoveNext();
            
            // When the paths run out, the current font file becomes null and false is returned.
            CurrentFontFile = (!hasNext ? null : new FontFile(factory, fontFilePaths.Current));
            
            return hasNext;
        }
    }
}
