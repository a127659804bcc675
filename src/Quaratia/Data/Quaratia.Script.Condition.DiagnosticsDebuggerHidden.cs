/*
 * Presents an ItemList's elements as jr6Z.Vr6X. The typed and the IEnumerator members all forward
 * to the one enumerator obtained at construction, so they share a single position.
 */
using System.Collections;

namespace Quaratia.Data
{
  /// <summary>
  /// Wraps an ItemCollections.ItemList enumerator and casts each element to jr6Z.Vr6X for typed access.
  /// </summary>
  public class ItemEnumerator : IEnumerator
  {
    private readonly IEnumerator baseEnumerator;
    /// <summary>
    /// Kept alongside the enumerator. After construction, only the enumerator is used.
    /// </summary>
    private readonly IEnumerable source;

    public ItemEnumerator(ItemCollections.ItemList items)
    {
      this.source = items;
      this.baseEnumerator = this.source.GetEnumerator();
    }

    /// <summary>
    /// A non-null element of any other type makes this cast throw InvalidCastException.
    /// </summary>
    public jr6Z.Vr6X Current => (jr6Z.Vr6X) this.baseEnumerator.Current;

    public bool MoveNext() => this.baseEnumerator.MoveNext();

    object IEnumerator.Current => this.baseEnumerator.Current;

    bool IEnumerator.MoveNext() => this.baseEnumerator.MoveNext();

    public void Reset() => this.baseEnumerator.Reset();

    void IEnumerator.Reset() => this.baseEnumerator.Reset();
  }
}
