/*
 * A DirectWrite font collection loader. It turns a collection key into an enumerator over one list
 * of font file paths, which it takes from the shared NqA3 instance.
 */
namespace BqBo
{
    using bqBf;
    using cqAG;
    using dLvA;
    using SharpDX;
    using SharpDX.DirectWrite;
    
    public class HqBh: global::SharpDX.CallbackBase, global::SharpDX.DirectWrite.FontCollectionLoader
    {
        
        public unsafe global::SharpDX.DirectWrite.FontFileEnumerator CreateEnumeratorFromKey(global::SharpDX.DirectWrite.Factory factory, global::SharpDX.DataPointer collectionKey)
        {
            // The first four bytes of the key are read as an int index, so the key must hold at
            // least one int.
            int index = *(int*)(void*)collectionKey.Pointer;
            
            return new UqBQ(factory, NqA3.tqAn().rqLC[index]);
        }
        
        public HqBh()
        {
            DLvO.MTTr();
        }
    }
}
