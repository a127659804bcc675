/*
 * A size-bounded cache in which one key can hold several distinct values. Each entry is a node in
 * a linked list ordered from least to most recently used, and the dictionary maps each key to its
 * nodes so that lookups and removals reach them directly. Add and Get move a hit to the tail of
 * the list. Add appends new entries and evicts the head once the count exceeds capacity. Removals
 * go through RemoveNode and Clear notifies directly; both report through OnCacheOut, which calls
 * the callback, then raises CacheOut, then disposes the value if that is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JVaR;
using Common.Events;

namespace Common.Caching
{
	public class LruCache<TKey, TValue>
	{
		private readonly int _capacity;
		private int _count;
		private readonly bool _disposeOnCacheOut;
		private readonly LinkedList<(TKey key, TValue value)> _list;
		/// <summary>
		/// Each key's list holds the nodes for that key's values. These lists must stay in step
		/// with the linked list, and a key is dropped once its last node goes.
		/// </summary>
		private readonly Dictionary<TKey, List<LinkedListNode<(TKey key, TValue value)>>> _map;
		private readonly kVa7<TKey, TValue> _cacheOutFunc;
		public int Count { get => _count; private set => _count = value; }
		public bool DisposeOnCacheOut => _disposeOnCacheOut;
		public LruCache(int size, kVa7<TKey, TValue> cacheOutFunc = null, bool disposeOnCacheOut = false)
		{
			_list = new LinkedList<(TKey key, TValue value)>();
			_map = new Dictionary<TKey, List<LinkedListNode<(TKey key, TValue value)>>>();
			_capacity = size;
			_cacheOutFunc = cacheOutFunc;
			_disposeOnCacheOut = disposeOnCacheOut;
		}
		public event EventHandler<CacheOutEventArgs<TKey, TValue>> CacheOut;
		private void OnCacheOut(CacheOutEventArgs<TKey, TValue> args)
		{
			//回调
			_cacheOutFunc?.Invoke(args.Key, args.Value);

			CacheOut?.Invoke(this, args);
			//disposeOnCacheOut
			if (DisposeOnCacheOut)
				(args.Value as IDisposable)?.Dispose();
		}
		public void Add(TKey key, TValue value)
		{
			lock (this)
			{
				var nodes = (_map.TryGetValue(key, out var found50) ? found50 : default);

				if (nodes != null)
				{
					// A value already stored under the key, compared with Equals, is only moved to
					// the tail and never duplicated. SingleOrDefault throws if more than one node
					// matches.
					var node = nodes.Where(x => x.Value.value.Equals(value)).SingleOrDefault();
					if (node != null)
					{
						_list.Remove(node);
						_list.AddLast(node);
						return;
					}
				}

				//不存在则添加
				var nodeAdd = _list.AddLast((key, value));
				// The key's node list is created and registered only the first time the key
				// appears.
				nodes ??= _map[key] = new List<LinkedListNode<(TKey key, TValue value)>>();
				nodes.Add(nodeAdd);
				Count++;
				// Eviction runs after insertion: with capacity 2, a third entry makes Count 3,
				// then the head is removed, leaving 2.
				if (Count > _capacity)
				{
					RemoveOldest();
				}
			}
		}
		private void RemoveOldest()
		{
			LinkedListNode<(TKey key, TValue value)> oldest = _list.First;
			RemoveNode(oldest);
		}
		// 删除 cache 并自动释放
		private void RemoveNode(LinkedListNode<(TKey key, TValue value)> node)
		{
			var (key, value) = node.Value;
			var cacheItemGroup = (_map.TryGetValue(key, out var found89) ? found89 : default);
			// When this is the key's only node, the whole key entry is dropped instead of leaving
			// an empty list.
			if (cacheItemGroup.Count == 1)
				_map.Remove(key);
			else
			{
				cacheItemGroup.Remove(node);
			}

			_list.Remove(node);
			Count--;

			// Notification comes after both structures are updated, so handlers see the entry
			// already gone.
			OnCacheOut(new CacheOutEventArgs<TKey, TValue>(key, value));
		}
		public void Remove(TKey key)
		{
			lock (this)
			{
				var cacheItemGroup = (_map.TryGetValue(key, out var found108) ? found108 : default);
				if (cacheItemGroup != null)
				{
					// ToList snapshots the nodes because RemoveNode edits this same list during
					// the loop.
					foreach (var node in cacheItemGroup.ToList())
					{
						RemoveNode(node);
					}
				}
			}
		}
		public void Remove(Predicate<TKey> filter)
		{
			lock (this)
			{
				// Matches are materialized before any removal so the dictionary is not modified
				// while it is enumerated.
				foreach (var node in _map
					.Where(kv => filter(kv.Key))
					.SelectMany(kv => kv.Value)
					.ToList())
				{
					RemoveNode(node);
				}
			}
		}
		public void Clear()
		{
			lock (this)
			{
				// Every entry, oldest first, is notified before both structures are emptied.
				foreach (var (key, value) in _list)
				{
					OnCacheOut(new CacheOutEventArgs<TKey, TValue>(key, value));
				}
				_list.Clear();
				_map.Clear();
			}
			Count = 0;
		}
		public TValue Get(TKey key, Predicate<TValue> valueQuery)
		{
			lock (this)
			{
				if (_map.TryGetValue(key, out var nodeList))
				{
					// valueQuery picks one of the key's values. A hit moves to the tail as most
					// recently used, and a miss returns default.
					var node = nodeList.Where(x => valueQuery(x.Value.value)).SingleOrDefault();
					if (node != null)
					{
						_list.Remove(node);
						_list.AddLast(node);
						return node.Value.value;
					}
				}
				return default;
			}
		}
	}
}
