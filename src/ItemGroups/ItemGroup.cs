/*
 * Keeps a named group of items with an on/off flag; the list is created once in the constructor
 * and, being readonly, never replaced.
 */
using ItemCollections;

namespace ItemGroups
{
	public class ItemGroup
	{
		private bool flag;
		
		private readonly ItemCollections.ItemList items;
		
		private string name;
		
		[System.Runtime.CompilerServices.SpecialName]
		public bool GetFlag()
		{
			return flag;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public void SetFlag(bool value)
		{
			flag = value;
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public ItemCollections.ItemList GetItems()
		{
			return items;
		}
		
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		
		public ItemGroup()
		{
			items = new ItemCollections.ItemList();
			// Name starts non-null, but the setter has no check, so null can still be assigned
			// later.
			name = "";
		}
	}
}
