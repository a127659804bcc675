/*
 * Caches key/value pairs where one key may hold several distinct values, and evicts the least
 * recently used pair once the total passes capacity. Each pair is a node in one linked list
 * ordered oldest to newest, and nodesByKey lists the nodes of each key, so lookups by key avoid
 * walking the whole list. Public methods lock the instance. Eviction and Remove both go through
 * RemoveNode, which keeps both structures and Count in step and reports each pair through
 * OnEvicted.
 */
namespace Caching.MultiValue
{
  public class LruMultiCache<TKey, TValue>
  {
    private readonly int capacity;
    /// <summary>
    /// Counts pairs, not keys, and is adjusted by hand on every insertion and removal.
    /// </summary>
    private int count;
    private readonly bool disposeEvicted;
    private readonly System.Collections.Generic.LinkedList<(TKey Key, TValue Val)> order;
    /// <summary>
    /// Maps each key to the nodes of all its pairs, so a key's values are found without walking
    /// order.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.List<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>> nodesByKey;
    private readonly PHd.dHq<TKey, TValue> evictedCallback;

    public event System.EventHandler<Caching.Events.EvictedEventArgs<TKey, TValue>> Evicted;

    public System.Int32 Count
    {
      get
      {
        return count;
      }

      private set
      {
        count = value;
      }
    }
    
    public System.Boolean DisposeEvicted => disposeEvicted;

    public LruMultiCache(System.Int32 capacity, PHd.dHq<TKey, TValue> evictedCallback = default(PHd.dHq<TKey, TValue>), System.Boolean disposeEvicted = false)
    {
      Lraj.eraw.uYtZJ6();
      order = new System.Collections.Generic.LinkedList<(TKey Key, TValue Val)>();
      nodesByKey = new System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.List<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>>();

      this.capacity = capacity;
      this.evictedCallback = evictedCallback;
      this.disposeEvicted = disposeEvicted;
    }

    /// <summary>
    /// Runs inside the caller's lock, so the callback and Evicted handlers execute while the cache
    /// is locked; the value is disposed only after both have seen it.
    /// </summary>
    private void OnEvicted(Caching.Events.EvictedEventArgs<TKey, TValue> args)
    {
      var callback = evictedCallback;
      var handler = Evicted;
      if(callback != (PHd.dHq<TKey, TValue>)null) callback(args.Key, args.Value);
      if(handler != (System.EventHandler<Caching.Events.EvictedEventArgs<TKey, TValue>>)null) handler(this, args);
      if(DisposeEvicted == true && (args.Value as System.IDisposable) != (System.IDisposable)null)
      {
        (args.Value as System.IDisposable).Dispose();
      }
    }

    public void Add(TKey key, TValue value)
    {
      lock(this)
      {
        System.Collections.Generic.List<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>> nodes;

        // Values are compared with Equals on the stored value, so adding an equal pair again only
        // moves it to the back and leaves Count unchanged.
        if(nodesByKey.TryGetValue(key: key, out nodes) == true && FHt.jHD.Q2eO<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>(FHt.jHD.G2Em<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>(nodes, x => x.Value.Val.Equals(value))) != (System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>)null)
        {
          var existing = FHt.jHD.Q2eO<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>(FHt.jHD.G2Em<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>(nodes, x => x.Value.Val.Equals(value)));
          order.Remove(existing);
          order.AddLast(existing);
        }
        else
        {
          var node = order.AddLast(value: (Key: key, Val: value));

          if(nodesByKey.TryGetValue(key: key, out nodes) == false)
          {
            nodesByKey[key] = nodes = new System.Collections.Generic.List<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>();
          }
          nodes.Add(item: node);
        
          // Eviction happens after insertion: with capacity 2 holding (k,1) and (k,2), adding
          // (j,3) makes Count 3, which evicts (k,1) and leaves k with one node.
          if(++Count > capacity)
          {
            EvictOldest();
          }
        }
      }
    }

    /// <summary>
    /// Callers hold the lock and call this only after Count has passed capacity, so order has at
    /// least one node.
    /// </summary>
    private void EvictOldest()
    {
      RemoveNode(node: order.First);
    }

    private void RemoveNode(System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)> node)
    {
      var (key, value) = node.Value;
      // The key is present here because every node in order is listed under its key.
      nodesByKey.TryGetValue(key: key, out var nodes);
      // Dropping the whole entry when the last node goes, rather than leaving an empty list, keeps
      // a key present only while it has pairs.
      if(nodes.Count == 1)
      {
        nodesByKey.Remove(key);
      }
      else
      {
        nodes.Remove(item: node);
      }
      order.Remove(node);
      Count--;
      OnEvicted(new Caching.Events.EvictedEventArgs<TKey, TValue>(key, value));
    }

    public void Remove(TKey key)
    {
      lock(this)
      {
        if(nodesByKey.TryGetValue(key: key, out var nodes) == true)
        {
          foreach(var node in FHt.jHD.c2ed<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>(nodes))
          {
            // Explicit removal is reported as an eviction for each of the key's pairs, and each
            // value may be disposed.
            RemoveNode(node);
          }
        }
      }
    }

    public void Clear()
    {
      lock(this)
      {
        // Handlers are notified oldest first, before either structure is cleared.
        foreach((TKey Key, TValue Val) in order)
        {
          OnEvicted(new Caching.Events.EvictedEventArgs<TKey, TValue>(Key, Val));
        }
        order.Clear();
        nodesByKey.Clear();
      }
      Count = 0;
    }

    public TValue Find(TKey key, System.Predicate<TValue> match)
    {
      lock(this)
      {
        if(nodesByKey.TryGetValue(key: key, out var nodes) == true)
        {
          // The match predicate sees only values; a matching node becomes the most recently used,
          // and a miss returns default without reordering.
          var node = FHt.jHD.Q2eO<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>(FHt.jHD.G2Em<System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>>(nodes, x => match(obj: x.Value.Val)));
          if(node != (System.Collections.Generic.LinkedListNode<(TKey Key, TValue Val)>)null)
          {
            order.Remove(node);
            order.AddLast(node);
            return node.Value.Val;
          }
        }
        return default(TValue);
      }
    }
  }
}
