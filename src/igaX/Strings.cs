using AIVB;

namespace igaX
{
	/// <summary>
	/// The program's named text resources, under the name the files that look here know them by. Their texts are
	/// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
	/// resource shows its key.
	/// </summary>
	public static class Strings
	{
		public static string DefaultRepeatedGridName => sIVi.UIVh(nameof(DefaultRepeatedGridName));
		public static string DefaultRepeatedListName => sIVi.UIVh(nameof(DefaultRepeatedListName));
		public static string DefaultRepeatedPanelName => sIVi.UIVh(nameof(DefaultRepeatedPanelName));
	}
}
