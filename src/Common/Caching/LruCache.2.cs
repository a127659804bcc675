using System;
using System.Collections.Generic;
using System.Linq;
using Hg3;
using Nlc;

namespace Common.Caching
{
    /// <summary>
    /// The least recently used (LRU) queue with a capacity limit on cache size.
    /// As new items are added to the back of the queue, old items are discarded on the front of the queue.
    /// The queue decides on the recently usage. New items are put at the back of the queue and also
    /// items which are queried. By this design, the latest accessed (written/read) items are at the back of the queue;
    /// items are discarded from the front. This simple algorithm is usually effective.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class LruCache<TKey, TValue>
    {
        /// <summary>
        /// The cache accepts any integer here. With capacity 0, each Put adds the entry and then
        /// evicts it at once, with the usual removal callbacks.
        /// </summary>
        private readonly int _capacity;
        private int _count;
        private readonly bool _disposableValue;

        private readonly LinkedList<(TKey key, TValue value)> rlist;
        /// <summary>
        /// One key can map to several nodes, one for each distinct value stored under it. Each node
        /// counts toward capacity separately.
        /// </summary>
        private readonly Dictionary<TKey, List<LinkedListNode<(TKey key, TValue value)>>> rdict;

        private readonly agl<TKey, TValue> _itemperformer;

        public int Count
        {
            get => _count;
            private set => _count = value;
        }

        public bool DisposeValue => _disposableValue;

        /// <summary>
        /// Instantiate a new instance.
        /// </summary>
        /// <param name="capacity">Expect a positive integer</param>
        public LruCache(int capacity, agl<TKey, TValue> actionOnItemRemoved = null, bool disposeValue = false)
        {
            rlist = new LinkedList<(TKey key, TValue value)>();
            rdict = new Dictionary<TKey, List<LinkedListNode<(TKey key, TValue value)>>>();

            _capacity = capacity;
            _itemperformer = actionOnItemRemoved;
            _disposableValue = disposeValue;
        }

        public event EventHandler<glY<TKey, TValue>> ItemRemovedEvent;

        /// <summary>
        /// Callbacks run in a fixed order: the delegate, then the event, then disposal. Handlers
        /// therefore still receive an undisposed value.
        /// </summary>
        private void OnItemRemoved(glY<TKey, TValue> value)
        {
            _itemperformer?.Invoke(value.Key, value.Value);
            this.ItemRemovedEvent?.Invoke(this, value);
            if (DisposeValue && value.Value is IDisposable disa)
            {
                disa?.Dispose();
            }
        }

        /// <summary>
        /// Note: This operation moves an item with the same key and value to the back of the queue, otherwise adds the new item at the back.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public void Put(TKey key, TValue val)
        {
            lock (this)
            {
                var vlist = (rdict.TryGetValue(key, out var found84) ? found84 : null);
                // A match needs both key and value. Putting the same key with a different value
                // adds a second entry instead of replacing the first.
                if (vlist != null &&
                    vlist.Where(x => x.Value.value.Equals(val)).FirstOrDefault() is { } node)
                {
                    // if an item with this key and value exists, we move it to the back:
                    rlist.Remove(node);
                    // The node object is reused, so the reference held in rdict stays valid.
                    rlist.AddLast(node);
                }
                else
                {
                    // otherwise we create the item:
                    var itm = rlist.AddLast((key, val));
                    if (vlist == null)
                        rdict[key] = vlist = new List<LinkedListNode<(TKey key, TValue value)>>();
                    vlist.Add(itm);

                    Count += 1;
                    // Only one entry is evicted per insert. For example, with capacity 2, a third
                    // distinct Put evicts the front entry, which is the least recently used one,
                    // and Count returns to 2.
                    if (Count > _capacity)
                        EvictFirst();
                }
            }
        }

        private void EvictFirst()
        {
            RemoveNode(rlist.First);
        }

        private void RemoveNode(LinkedListNode<(TKey key, TValue value)> first)
        {
            // a linked-list node carries a key/value pair which specified when initialization,
            // as we have a node at hand, we can get the key and value
            var (key, val) = first.Value;
            // after getting the key, now get the nodes stored under it
            var removedNode = (rdict.TryGetValue(key, out var found124) ? found124 : null);
            // rdict is updated before rlist, and both are updated before the callbacks run, so
            // handlers see the cache without the removed entry.
            if (removedNode.Count == 1)
            {
                // if we have only one node for the key:
                rdict.Remove(key);
            }
            else
            {
                // if we have multiple nodes, we just remove the node:
                removedNode.Remove(first);
            }

            rlist.Remove(first);
            Count -= 1;
            // we wrap the removed pair into an entity
            OnItemRemoved(new glY<TKey, TValue>(key, val));
        }

        public void Remove(TKey key)
        {
            lock (this)
            {
                // ToList takes a copy because RemoveNode changes vlist while this loop runs.
                if ((rdict.TryGetValue(key, out var found149) ? found149 : null) is { } vlist)
                    foreach (var removedNode in vlist.ToList())
                    {
                        RemoveNode(removedNode);
                    }
            }
        }

        public void Clear()
        {
            lock (this)
            {
                // Every entry is reported, and disposed if configured, before the structures are
                // emptied.
                foreach (var item in rlist)
                {
                    // we wrap the removed pair into an entity
                    OnItemRemoved(new glY<TKey, TValue>(item.key, item.value));
                }

                rlist.Clear();
                rdict.Clear();
            }

            Count = 0;
        }

        public TValue Get(TKey key, Predicate<TValue> valQuery)
        {
            lock (this)
            {
                if (rdict.TryGetValue(key, out var vlist))
                {
                    // Only the first node whose value passes the predicate is returned and moved
                    // to the back.
                    var node = vlist.Where(x => valQuery(x.Value.value)).FirstOrDefault();
                    if (node != null)
                    {
                        rlist.Remove(node);
                        rlist.AddLast(node);
                        {
                            return node.Value.value;
                        }
                    }
                }

                // A miss returns default, which looks the same as a stored default value.
                return default;
            }
        }
    }
}
