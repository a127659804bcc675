/*
 * Holds a named group of items with a boolean flag. The item list is created once in the
 * constructor and never reassigned, so every caller of GetItems receives the same list instance.
 */
using System.Runtime.CompilerServices;

namespace Quaratia.Data
{
  public class ItemGroup
  {
    private bool flag;
    private readonly ItemCollections.ItemList items;
    private string name;

    [SpecialName]
    public bool GetFlag()
    {
      return this.flag;
    }

    [SpecialName]
    public void SetFlag(bool value)
    {
      this.flag = value;
    }

    [SpecialName]
    public ItemCollections.ItemList GetItems()
    {
      return this.items;
    }

    public string Name
    {
      get => this.name;
      set => this.name = value;
    }

    public ItemGroup()
    {
      this.items = new ItemCollections.ItemList();
      // Name starts as an empty string rather than null.
      this.name = "";
    }
  }
}
