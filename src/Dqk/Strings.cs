using hVv;

namespace Dqk
{
	/// <summary>
	/// The program's named text resources, under the name the files that look here know them by. Their texts are
	/// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
	/// resource shows its key.
	/// </summary>
	public static class Strings
	{
		public static string NotesLabel => VV2.DT1g(nameof(NotesLabel));
		public static string StyleEditor_NotesCategory => VV2.DT1g(nameof(StyleEditor_NotesCategory));
	}
}
