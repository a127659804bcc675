/*
 * Serves DirectWrite font collections: the collection key selects an index into
 * RxLi.FBJz().CollectionFiles, whose files are enumerated.
 */
using System;
using SharpDX;
using SharpDX.DirectWrite;
using OxLM;
using VxDz;

namespace Dx4K
{
	public class FontLoader : CallbackBase, FontCollectionLoader
	{
		public unsafe FontFileEnumerator CreateEnumeratorFromKey(Factory factory, DataPointer collectionKey)
		{
			// The key must point to at least four bytes, read as an int index.
			int index = *(int*)(void*)collectionKey.Pointer;
			return new global::AxEngine.Design.Modules.Views.WpfFontFileEnumerator(factory, RxLi.FBJz().CollectionFiles[index]);
		}

		public FontLoader()
		{
			txDm.oWct5B();
		}
	}
}
