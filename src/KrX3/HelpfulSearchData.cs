using nrXV;

namespace KrX3
{
	/// <summary>
	/// One searchable widget of a library: its category, the name shown in the search list and
	/// the name or script id its library knows it by (tooltips and help links are looked up with
	/// that id). CategoryResult groups these by category.
	/// </summary>
	public class HelpfulSearchData
	{
		private readonly Category category;

		private readonly string displayName;

		private readonly string nameOrScriptId;

		public HelpfulSearchData(Category category, string displayName, string nameOrScriptId)
		{
			this.category = category;
			this.displayName = displayName;
			this.nameOrScriptId = nameOrScriptId;
		}

		public Category GetCategory()
		{
			return category;
		}

		/// <summary>The text the search matches against and shows; never null.</summary>
		public string GetDisplayName()
		{
			return displayName ?? "";
		}

		public string GetNameOrScriptId()
		{
			return nameOrScriptId;
		}
	}
}
