namespace DrNJ
{

using FHt;
using System.Collections.Generic;
using YrNH;

/// <summary>
/// the Table of Contents
/// </summary>
public partial class TableOfContents
{

  /// <summary>
  /// The table is indexed twice; Add and Remove keep both dictionaries in step.
  /// </summary>
  private readonly Dictionary<string, RecordT> byName;

  private readonly SortedDictionary<int, RecordT> byId;

	/// <summary>
  /// creates a new Instance of TableOfContents
  /// </summary>
	public TableOfContents()
  {
    byName = new Dictionary<string, RecordT>();
    byId = new SortedDictionary<int, RecordT>();
  }

  /// <summary>
  /// list of all FileNames in this Archive
  /// </summary>
  public IEnumerable<string> GetNames()
    => byName.Keys;


  /// <summary>
  /// Adds an item by its name and by its id.
  /// </summary>
  /// <param name="record">the Record which has to be added. Id must be specified.</param>
  public void Add(RecordT record)
  {
    // An existing name or id is overwritten without an error.
    byName[record.Name] = record;
    byId[record.Id] = record;
  }



	/// <summary>
  /// Removes an item from the ToC.
  /// </summary>
  /// <param name="record">The Item which has to be removed.</param>
	public void Remove(RecordT record)
  {
    byName.Remove(record.Name);
    byId.Remove(record.Id);
  }

  /// <summary>
  /// remove an item in the the ToC.
  /// </summary>
  /// <param name="name">the name of the item which has been added before</param>
  public void Remove(string name)
  {
    RecordT record;
    // The Dictionary indexer throws KeyNotFoundException if the name is not present.
    record = byName[name];
    byName.Remove(name);
    byId.Remove(record.Id);
  }

  /// <summary>
  /// returns the record with the specified name, or null.
  /// </summary>
  /// <param name="name">the Name of the record.</param>
  /// <returns></returns>
	public RecordT Find(string name)
    => jHD.G21f<string, RecordT>(byName, name, null);

  public RecordT this[string name]
  {
    get => Find(name);
    set {
      byName[name] = value;
      byId[value.Id] = value;
    }
  }

  /// <summary>
  /// Returns null for an id that is not in the table.
  /// </summary>
  public RecordT this[int id] => jHD.G21f<int, RecordT>(byId, id, null);

  public int NextId()
	{
    // smallest id from 1 that is not used yet
    int id = 1;
    for(;;)
    {
      // Ids are scanned from 1 upward, so freed ids are reused; for ids 1, 2 and 4 the result is
      // 3. Id 0 is never returned, because it is the header's id.
      if(!byId.ContainsKey(id))
        break;

      id++;
    }
    return id;
	}
}
}
