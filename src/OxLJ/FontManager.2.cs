using System.Collections.Generic;
using SharpDX;
using SharpDX.DirectWrite;

namespace OxLJ
{
	public partial class FontManager
	{
		/// <summary>
		/// Makes one packaged collection of the font files: they are registered under a new key,
		/// which the font loader (Dx4K.FontLoader) reads back as the collection key, and the
		/// collection's families are indexed by name for the lookups.
		/// </summary>
		private unsafe void mB4l(string[] files)
		{
			int key = NextCollectionKey++;
			CollectionFiles[key] = files;
			FontCollection collection = new FontCollection(Factory, FontLoader, new DataPointer(&key, sizeof(int)));
			Dictionary<string, int> familyIndex = new Dictionary<string, int>();
			BuildFamilyIndex(collection, familyIndex);
			_packagedFontCollections.Add(familyIndex, collection);
		}
	}
}
