using System;

namespace nrXV
{
	public class Category
	{
		/// <summary>
		/// Placeholder category with a fixed key, so every use of it compares equal to every other.
		/// </summary>
		public static readonly Category Empty = new Category(new Guid("509db940-a42f-42f9-a99d-1e48fc85711b"), Quaratia.Localization.Strings.Get("14091"), "");

		private readonly string name;

		private readonly string defaultTooltip;

		private string customTooltip;

		private readonly Guid key;

		private readonly string path;

		private readonly bool isPrimitives;

		public bool isExpanded;

		/// <summary>
		/// The name of the Category
		/// </summary>
		public string Name => name;

		/// <summary>
		/// Tooltip the Category was created with. If none was given, this is the name.
		/// </summary>
		public string DefaultToolTip => defaultTooltip;

		/// <summary>
		/// Tooltip for the Category.
		/// </summary>
		public string ToolTip
		{
			get
			{
				return customTooltip;
			}
			set
			{
				this.customTooltip = value;
			}
		}

		/// <summary>
		/// Internal key for the Category
		/// </summary>
		public Guid Key => key;

		/// <summary>
		/// Path on disk where this Category's assets are located.
		/// </summary>
		public string Path => path;

		/// <summary>
		/// Whether the category contains Quaratia's primitive widgets (Rectangle, Table, etc).
		/// </summary>
		public bool IsPrimitives => isPrimitives;

		public Category(Guid key, string name, string toolTip = null, string path = null, bool isPrimitives = false)
		{
			this.name = name;
			// An explicit empty tooltip is kept as given; only a null tooltip falls back to the
			// name.
			defaultTooltip = ((toolTip == null) ? name : toolTip);
			this.ToolTip = defaultTooltip;
			this.key = key;
			this.path = path;
			this.isPrimitives = isPrimitives;
		}

		public override bool Equals(object obj)
		{
			Category category = obj as Category;
			if (category != null)
			{
				// Identity is the key alone, so two categories with the same key but different
				// names or paths are equal and share one dictionary slot in the search grouping.
				return Key.Equals(category.Key);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return Key.GetHashCode();
		}

		public static bool operator ==(Category a, Category b)
		{
			// A null left side is equal only to a null right side; otherwise this defers to
			// Equals, so comparing with null never throws.
			return a?.Equals(b) ?? ((object)b == null);
		}

		public static bool operator !=(Category a, Category b)
		{
			return !(a == b);
		}
	}
}
