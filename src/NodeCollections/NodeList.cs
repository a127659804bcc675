/*
 * Data node holding an ordered, growable list of child nodes, which can start empty, from a
 * sequence or from arguments. Because it implements IEnumerable and has Add methods, it can be
 * filled with a collection initializer, and enumeration goes straight to the backing list.
 */
using System.Collections;
using System.Collections.Generic;
using DataModel;

namespace NodeCollections
{
  public class NodeList : DataNode, IEnumerable<DataNode>, IEnumerable
  {
    public NodeList()
    {
      this.items = new List<DataNode>();
    }

    public NodeList(IEnumerable<DataNode> collection)
    {
      this.items = new List<DataNode>(collection);
    }

    public NodeList(params DataNode[] values)
    {
      this.items = new List<DataNode>(values);
    }

    /// <summary>
    /// Read-only indexer; an index outside 0 to Count - 1 throws ArgumentOutOfRangeException from
    /// the backing list.
    /// </summary>
    public DataNode this[int index]
    {
      get
      {
        return this.items[index];
      }
    }

    public int Count
    {
      get
      {
        return this.items.Count;
      }
    }

    public IEnumerator<DataNode> GetEnumerator()
    {
      return this.items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.items.GetEnumerator();
    }

    /// <summary>
    /// Has the same effect as Add(DataNode): the node is appended at the end.
    /// </summary>
    public void Append(DataNode value)
    {
      this.items.Add(value);
    }

    public void Add(DataNode item)
    {
      this.items.Add(item);
    }

    public void Add(params DataNode[] items)
    {
      this.items.AddRange(items);
    }

    public void Add(IEnumerable<DataNode> items)
    {
      this.items.AddRange(items);
    }

    private readonly List<DataNode> items;
  }
}
