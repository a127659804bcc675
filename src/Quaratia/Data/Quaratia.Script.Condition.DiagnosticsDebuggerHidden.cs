/*
 * Enumerates a Wah.jac through its non-generic enumerator and casts each element to daB.cao. Every
 * member forwards to that one enumerator, so calls through either interface share the same
 * position.
 */
using System.Collections;

namespace Quaratia.Data
{
  public class ItemEnumerator : IEnumerator
  {
    private readonly IEnumerator baseEnumerator;
    private readonly IEnumerable source;

    public ItemEnumerator(Wah.jac items)
    {
      this.source = items;
      this.baseEnumerator = this.source.GetEnumerator();
    }

    /// <summary>
    /// Throws InvalidCastException if an element is not a daB.cao.
    /// </summary>
    public daB.cao Current => (daB.cao) this.baseEnumerator.Current;

    public bool MoveNext() => this.baseEnumerator.MoveNext();

    object IEnumerator.Current => this.baseEnumerator.Current;

    bool IEnumerator.MoveNext() => this.baseEnumerator.MoveNext();

    public void Reset() => this.baseEnumerator.Reset();

    void IEnumerator.Reset() => this.baseEnumerator.Reset();
  }
}
