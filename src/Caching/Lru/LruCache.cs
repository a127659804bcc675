/*
 * Keeps a bounded key-value cache that drops the least recently used key when full. A linked list
 * of keys records recency, oldest at the front, and a dictionary maps each key to its list node
 * and value so lookups and moves need no list search. Explicit removal, capacity eviction,
 * replacement and clearing all report through OnEvicted, which notifies listeners and may dispose
 * the value.
 */
namespace Caching.Lru
{
  public class LruCache<TKey, TValue>
  {
    private readonly int capacity;
    /// <summary>
    /// The front node is the least recently used key, and reads and writes move or append keys at
    /// the back.
    /// </summary>
    private readonly System.Collections.Generic.LinkedList<TKey> order;
    private readonly System.Collections.Generic.Dictionary<TKey, ValueTypes.ValuePair<System.Collections.Generic.LinkedListNode<TKey>, TValue>> entries;
    private System.Boolean disposeEvicted;
    private readonly PHd.dHq<TKey, TValue> evictedCallback;

    public event System.EventHandler<Caching.Events.EvictedEventArgs<TKey, TValue>> Evicted;

    public System.Boolean DisposeEvicted
    {
      get => disposeEvicted;
      private set => disposeEvicted = value;
    }

    private void OnEvicted(Caching.Events.EvictedEventArgs<TKey, TValue> args)
    {
      // Fields are copied to locals so an unsubscribe between check and call cannot null the
      // handler; disposal runs last so the callback and event still see a live value.
      var callback = evictedCallback;
      var handler = Evicted;
      if(callback != (PHd.dHq<TKey, TValue>)null) callback(args.Key, args.Value);
      if(handler != (System.EventHandler<Caching.Events.EvictedEventArgs<TKey, TValue>>)null) handler(this, args);
      if(DisposeEvicted == true && (args.Value as System.IDisposable) != (System.IDisposable)null)
      {
        (args.Value as System.IDisposable).Dispose();
      }
    }

    // Constructed without a capacity it never evicts by count.
    public LruCache(int capacity = int.MaxValue, PHd.dHq<TKey, TValue> evictedCallback = default(PHd.dHq<TKey, TValue>), System.Boolean disposeEvicted = false)
    {
      Lraj.eraw.uYtZJ6();
      order = new System.Collections.Generic.LinkedList<TKey>();
      entries = new System.Collections.Generic.Dictionary<TKey, ValueTypes.ValuePair<System.Collections.Generic.LinkedListNode<TKey>, TValue>>();

      this.capacity = capacity;
      this.evictedCallback = evictedCallback;
      DisposeEvicted = disposeEvicted;
    }

    private void Add(TKey key, TValue val)
    {
      // With capacity 2 and two entries, adding a third first evicts the front key, so Count stays
      // at 2.
      if(entries.Count >= capacity)
      {
        EvictOldest();
      }
      var node = order.AddLast(value: key);
      entries.Add(key: key, value: new ValueTypes.ValuePair<System.Collections.Generic.LinkedListNode<TKey>, TValue>(node, val));
    }

    public void Remove(TKey key)
    {
      if(entries.TryGetValue(key, out var entry) == true)
      {
        order.Remove(node: entry.First);
        entries.Remove(key: key);
        OnEvicted(args: new(key, entry.Second));
      }
    }

    public void EvictOldest()
    {
      TValue value;
      ValueTypes.ValuePair<System.Collections.Generic.LinkedListNode<TKey>, TValue> entry;
      var key = order.First.Value;
      try
      {
        entry = entries[key];
        value = entry.Second;
        order.RemoveFirst();
        entries.Remove(key);
        OnEvicted(new(key, value));
      }
      catch(System.Collections.Generic.KeyNotFoundException ex)
      {
        // The format from qESJ is filled with the key's type and the key.
        throw new System.Exception(message: string.Format(format: fraD.xraI.qESJ(id: 218648), arg0: key.GetType(), arg1: key), innerException: ex);
      }
    }

    public void Clear()
    {
      foreach(var kvp in entries)
      {
        // Each entry is reported as evicted before both collections are emptied.
        this.OnEvicted(new Caching.Events.EvictedEventArgs<TKey, TValue>(kvp.Key, kvp.Value.Second));
      }
      order.Clear();
      entries.Clear();
    }

    public TValue this[TKey key]
    {
      get
      {
        if(entries.TryGetValue(key: key, out var entry) == true)
        {
          try
          {
            // A hit relinks the same node at the back, making the key most recently used, while a
            // miss returns default and leaves the order unchanged.
            order.Remove(node: entry.First);
          }
          catch(System.InvalidOperationException ex)
          {
            throw new System.Exception(message: string.Format(format: fraD.xraI.qESJ(id: 218648), arg0: key.GetType(), arg1: key), innerException: ex);
          }
          order.AddLast(node: entry.First);
          return entry.Second;
        }
        return default;
      }

      set
      {
        // Replacing a key goes through Remove, so the old value is reported as evicted and may be
        // disposed.
        if(entries.ContainsKey(key:key) == true)
        {
          Remove(key:key);
        }
        Add(key:key, val:value);
      }
    }

    /// <summary>
    /// Membership checks leave recency order unchanged.
    /// </summary>
    public System.Boolean ContainsKey(TKey key) => entries.ContainsKey(key: key);

    /// <summary>
    /// Keys follow dictionary enumeration, not recency.
    /// </summary>
    public System.Collections.Generic.IEnumerable<TKey> Keys => entries.Keys;

    public System.Collections.Generic.IEnumerable<TValue> Values => FHt.jHD.Select<ValueTypes.ValuePair<System.Collections.Generic.LinkedListNode<TKey>, TValue>, TValue>(entries.Values, pair => pair.Second);

    public System.Int32 Count => entries.Count;
  }
}
