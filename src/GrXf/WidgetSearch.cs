using System;
using System.Collections.Generic;
using System.Linq;
using AIVB;
using KrX3;
using nrXV;
using pIyO;
using QkE;
using ugrv;
using wgrj;

namespace GrXf
{
	public class WidgetSearch
	{
		private readonly Observable changed = new Observable();

		/// <summary>
		/// The libraries to search through.
		/// </summary>
		private List<Library> libraries = new List<Library>();

		/// <summary>
		/// All widgets available, grouped into Categories.
		/// </summary>
		private List<CategoryResult> categories = new List<CategoryResult>();

		/// <summary>
		/// The initial list of all widgets
		/// </summary>
		public List<HelpfulSearchData> allWidgets = new List<HelpfulSearchData>();

		private string lastQuery;

		/// <summary>
		/// All Widgets, grouped into Categories according to what the search term (if any) is.
		/// </summary>
		private List<CategoryResult> searchResults;

		/// <summary>
		/// All widgets matching the search term
		/// </summary>
		private List<HelpfulSearchData> searchResultWidgets;

		public event EventHandler Changed
		{
			add
			{
				changed.Add(value, removeOnDispose: true);
			}
			remove
			{
				changed.Remove(value);
			}
		}

		public IEnumerable<Library> Libraries
		{
			get
			{
				return libraries;
			}
			set
			{
				// The sequence is copied to a list so later changes to the caller's collection
				// don't change what is searched.
				this.libraries = value.ToList();
				// Categories must be rebuilt before the search results, because the search filters
				// the widget list that this step replaces.
				initCategories();
				updateSearchResults();
				changed.raise(this, EventArgs.Empty);
			}
		}

		public void Init()
		{
		}

		private bool isSearching()
		{
			return !string.IsNullOrEmpty(lastQuery);
		}

		private void initCategories()
		{
			// A library with no widgets simply adds nothing; allWidgets is replaced wholesale on
			// each assignment.
			allWidgets = this.libraries.SelectMany((Library library) => library.HelpfulSearchData()).ToList();
			categories = categorize(allWidgets);
		}

		/// <summary>
		/// Build CategoryResults for a list of widgets
		/// </summary>
		/// <param name="widgets">List of widgets</param>
		/// <returns>List of CategoryResults</returns>
		private static List<CategoryResult> categorize(IEnumerable<HelpfulSearchData> widgets)
		{
			Dictionary<Category, CategoryResult> categoryDict = new Dictionary<Category, CategoryResult>();
			List<Category> categories = new List<Category>();
			foreach (HelpfulSearchData widget in widgets)
			{
				CategoryResult categoryResult;
				// The first widget seen for a category creates its group, so groups come out in
				// first-seen order, not sorted.
				if ((categoryResult = (categoryDict.TryGetValue(widget.GetCategory(), out var found107) ? found107 : default)) == null)
				{
					Dictionary<Category, CategoryResult> dictionary = categoryDict;
					Category category = widget.GetCategory();
					CategoryResult newResult = new CategoryResult();
					newResult.Category = widget.GetCategory();
					newResult.SearchData = new List<HelpfulSearchData>();
					categoryResult = (dictionary[category] = newResult);
					categories.Add(widget.GetCategory());
				}
				categoryResult.SearchData.Add(widget);
			}
			// Reading through the ordered list restores first-seen order, which the dictionary
			// alone does not promise.
			return categories.Select((Category info) => categoryDict[info]).ToList();
		}

		/// <summary>
		/// Returns the appropriate list of CategoryResults, based upon if we're searching or not.
		/// </summary>
		/// <returns>categories if not searching, else searchResults</returns>
		public IEnumerable<CategoryResult> Results()
		{
			if (isSearching())
			{
				return searchResults;
			}
			return categories;
		}

		/// <summary>
		/// Search for widgets by name
		/// </summary>
		/// <param name="query">Term to search for</param>
		public void Search(string query)
		{
			string previousTerm = lastQuery;
			// Null and empty both mean not searching, so switching between them raises no Changed
			// event.
			if (string.IsNullOrEmpty(query))
			{
				lastQuery = null;
			}
			else
			{
				// The query is lowercased here once and each display name at match time, so
				// matching ignores case; "Tab" finds "Table".
				lastQuery = query.ToLowerInvariant();
			}
			// Results are rebuilt and listeners told only when the normalized query differs, so
			// "ABC" after "abc" does nothing.
			if (lastQuery != previousTerm)
			{
				updateSearchResults();
				changed.raise(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Update the lists of search results, based on the current query term
		/// </summary>
		private void updateSearchResults()
		{
			if (!isSearching())
			{
				// Null lists while not searching; Count, Item and Results all check isSearching
				// first and never read them then.
				searchResultWidgets = null;
				searchResults = null;
				return;
			}
			searchResultWidgets = allWidgets.Where((HelpfulSearchData widget) => widget.GetDisplayName().ToLowerInvariant().Contains(lastQuery)).ToList();
			searchResults = categorize(searchResultWidgets);
		}

		/// <summary>
		/// Total number of results currently displayed.
		/// </summary>
		public int Count
		{
			get
			{
				if (!isSearching())
				{
					return allWidgets.Count;
				}
				return searchResultWidgets.Count;
			}
		}

		/// <summary>
		/// Get the search result for a particular row
		/// </summary>
		/// <param name="index">index of the row</param>
		/// <returns>
		///     The widget in the index-th row, according to the current query state
		/// </returns>
		public SearchResult Item(int index)
		{
			// Row indices follow the same list that Count uses, so an index valid for Count is
			// valid here for the same query.
			List<HelpfulSearchData> widgets = (isSearching() ? searchResultWidgets : allWidgets);
			HelpfulSearchData widget = widgets[index];
			Library library = widget.GetLibrary();
			string toolTip = LocalizationService.Translate(library.GetToolTip(widget.GetNameOrScriptId()));
			string link = library.GetHelpLink(widget.GetNameOrScriptId());
			SearchResult result = new SearchResult(index);
			result.Category(widget.GetNameOrScriptId());
			result.Name(widget.GetNameOrScriptId());
			result.Guid(widget.GetNameOrScriptId());
			result.Text = widget.GetDisplayName();
			// A tooltip of only whitespace counts as none, but any help link still marks the row
			// as having one.
			result.HasTooltip(toolTip.Trim().Length != 0 || link.Length != 0);
			result.Link = link;
			result.Icon(library);
			result.Thumbnail(library);
			result.NativePath(library);
			result.SetIsPrimitive(true);
			return result;
		}

		/// <summary>
		/// Mark that the category should be expanded or closed
		/// </summary>
		/// <param name="category">Category to change status for</param>
		/// <param name="expand">Whether to expand or close</param>
		public void ExpandCategory(Category category, bool expand)
		{
			// Any stops at the first library that returns true, so later libraries are not asked
			// once one accepts.
			libraries.Any((Library library) => library.ExpandCategory(category, expand));
		}

		/// <summary>
		/// Get the check state (if any) for a particular category
		/// </summary>
		/// <param name="category">Category key to get check state for</param>
		/// <returns>True if the category is fully checked, else false</returns>
		public bool IsCategoryChecked(Category category)
		{
			IEnumerable<Library> source = libraries;
			// With no libraries this returns true, since All over an empty sequence is true.
			return source.All((Library x) => x.CategoryIs(category));
		}

		/// <summary>
		/// Determine if at least one of the libraries of a category is checked
		/// </summary>
		/// <param name="category">The category to test</param>
		/// <returns>True if at least one checkbox should show as checked, else false.</returns>
		public bool IsCategoryPartChecked(Category category)
		{
			// With no libraries this returns false; it stops at the first match.
			return libraries.Any((Library x) => x.FromCategory(category));
		}
	}
}
