/*
 * Carries the key and value of an entry that has left a cache, passed to the callback and Evicted
 * handlers.
 */
namespace Caching.Events
{
  public class EvictedEventArgs<TKey, TValue>:  System.EventArgs
  {
    private readonly TKey key;
    private readonly TValue value;
    public EvictedEventArgs(TKey key, TValue value)
    {
      Lraj.eraw.uYtZJ6();
      this.key = key;
      this.value = value;
    }

    public TKey Key => key;

    public TValue Value => value;
  }
}
