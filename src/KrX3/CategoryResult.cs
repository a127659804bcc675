/*
 * Pairs a Category with the HelpfulSearchData grouped under it; both properties store the values
 * they are given, without checks.
 */
using System.Collections.Generic;
using nrXV;

namespace KrX3
{
	public class CategoryResult
	{
		private Category category;

		private List<HelpfulSearchData> searchData;

		public Category Category
		{
			get
			{
				return category;
			}
			set
			{
				category = value;
			}
		}

		/// <summary>
		/// Starts null until set; the getter returns the same list instance that was assigned, not
		/// a copy.
		/// </summary>
		public List<HelpfulSearchData> SearchData
		{
			get
			{
				return searchData;
			}
			set
			{
				searchData = value;
			}
		}
	}
}
