/*
 * Keeps a tree of nodes as one flat list in display order, where each node's Indent gives its
 * depth, and tracks which of those nodes are currently visible. NodeCollection holds the full
 * list, a visible subset in the same relative order, and a map from each node's Guid to the node.
 * eZm backs both lists with a List plus a Dictionary from node to position, so lookups can avoid a
 * linear scan. Child and descendant queries start at a node's position and walk forward until the
 * Indent falls back to the node's own level. NodeEventArgs carries one node and a settable Sel
 * flag to event handlers.
 */
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;

namespace eVe
{
    public partial class AVr : Ywq.Gwu
    {
        /// <summary>
        /// Event data for a single node: Node is fixed by the constructor, while Sel can be read
        /// and changed through its property.
        /// </summary>
        public class NodeEventArgs : EventArgs
        {
            readonly jVJ.OVo _node;
            bool _selected;

            public jVJ.OVo Node
            {
                get { return _node; }
            }

			public bool Sel
			{
				get { return _selected; }
				set { _selected = value; }
			}
		
            public NodeEventArgs(jVJ.OVo newNode)
            {
                _node = newNode;
            }
        }

		private partial class eZm : IList<jVJ.OVo>
		{
			/// <summary>
			/// yOUe holds the order and DOU1 maps each node to its position in yOUe, so a node can
			/// appear only once for the two to agree.
			/// </summary>
			public eZm()
			{
				yOUe = new System.Collections.Generic.List<jVJ.OVo>();
				DOU1 = new Dictionary<jVJ.OVo, int>();
			}

			/// <summary>
			/// After an insert at index, every later item sits one place further on, so its stored
			/// position is bumped; this is skipped when FOUc() is false. Example: [A,B,C] with
			/// Insert(1,X) stores X=1, then B goes 1→2 and C goes 2→3.
			/// </summary>
			private void ShiftIndicesAfter(int index)
			{
				if (!FOUc()) return;

				for (var e = index + 1; e < yOUe.Count; e++)
				{
					DOU1[yOUe[e]]++;
				}
			}

			public IEnumerator<jVJ.OVo> GetEnumerator()
			{
				return yOUe.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			/// <summary>
			/// Appending moves no other item, so only the new item's position, the last index, is
			/// recorded.
			/// </summary>
			public void Add(jVJ.OVo item)
			{
                yOUe.Add(item);
				DOU1[item] = yOUe.Count - 1;
			}

			public void Clear()
			{
				yOUe.Clear();
				DOU1.Clear();
			}

			/// <summary>
			/// Membership is answered from DOU1 alone, whatever FOUc() returns.
			/// </summary>
			public bool Contains(jVJ.OVo item)
			{
                return DOU1.ContainsKey(item);
			}

			public void CopyTo(jVJ.OVo[] array, int arrayIndex)
			{
				yOUe.CopyTo(array, arrayIndex);
			}

			/// <summary>
			/// With FOUc() true, the position is read before removal so it can be passed to wOUY;
			/// otherwise only the list and dictionary change, and the result comes from the
			/// dictionary.
			/// </summary>
			public bool Remove(jVJ.OVo item)
			{
				if (FOUc())
				{
					var index = IndexOf(item);
					if (index > -1)
					{
						yOUe.Remove(item);
						DOU1.Remove(item);
						wOUY(index);
						return true;
					}
					return false;
				}
				else{
					yOUe.Remove(item);
					return DOU1.Remove(item);
				}
			}

			/// <summary>
			/// Keeps only items also present in nodes, in their current order (Intersect also drops
			/// repeats), then rebuilds the positions from 0. Example: [A,B,C,D] with nodes {D,B}
			/// leaves [B,D] with B=0 and D=1.
			/// </summary>
			public void Remove(BGc.IGt<jVJ.OVo> nodes)
			{
				var items = yOUe.Intersect(nodes).ToList();
				yOUe.Clear();
				DOU1.Clear();
				for (int i = 0; i < items.Count; i++)
				{
					var item = items[i];
					yOUe.Add(item);
					DOU1[item] = i;
				}
			}

			public int Count => yOUe.Count;

			public bool IsReadOnly => false;

			public int IndexOf(jVJ.OVo item)
			{
				// When FOUc() is false this is a linear search of the list; otherwise the
				// dictionary answers, with -1 for an absent item.
				if (!FOUc()) return yOUe.IndexOf(item);
				if (DOU1.TryGetValue(item, out var index)) return index;
				return -1;
			}

			public void Insert(int index, jVJ.OVo item)
			{
                yOUe.Insert(index, item);
				DOU1[item] = index;
				ShiftIndicesAfter(index);
			}

			public void RemoveAt(int index)
			{
				var item = yOUe[index];
				yOUe.RemoveAt(index);
				DOU1.Remove(item);
				wOUY(index);
			}

			public jVJ.OVo this[int index]
			{
				get
				{
					return yOUe[index];
				}
				set
				{
					// The old occupant's key is dropped first, so the dictionary keeps no entry
					// for a node that has left the list.
					DOU1.Remove(yOUe[index]);
					yOUe[index] = value;
					DOU1[value] = index;
				}
			}
		}

        protected class NodeCollection : System.Collections.Generic.IEnumerable<jVJ.OVo>
        {
			/// <summary>
			/// _allNodes is the whole tree in order, _visibleNodes the shown subset in the same
			/// order, and _nodeMap finds nodes by the id from GetId().
			/// </summary>
			readonly eZm _allNodes = new eZm();
			readonly hdO.ydF<System.Guid, jVJ.OVo> _nodeMap = new hdO.ydF<Guid, jVJ.OVo>();
			readonly eZm _visibleNodes = new eZm();

			public bool UseIndex
            {
				// Write-only; the value goes to VOUI on both lists.
				set
				{
					_visibleNodes.VOUI(value);
					_allNodes.VOUI(value);
				}
            }

			public int VisibleIndexOf(jVJ.OVo node)
			{
				return _visibleNodes.IndexOf(node);
			}

            public int VisibleIndexOf(System.Guid guid)
            {
                var node = _nodeMap[guid];
                // A null from the map gives -1.
                if (node == null) return -1;
                return _visibleNodes.IndexOf(node);
            }
			
			public int Count { get { return _visibleNodes.Count; } }
			
			public IEnumerable<jVJ.OVo> AllNodes { get { return _allNodes; } }
			
			public jVJ.OVo this [int index]
			{
				get { return _visibleNodes[index]; }
				set { _visibleNodes[index] = value; _nodeMap[value.GetId()] = value; }
			}
			
            public void Clear()
            {
                _visibleNodes.Clear();
				_allNodes.Clear();
                _nodeMap.Clear();
            }

            public void Insert(int index, jVJ.OVo node)
            {
                // A node already known is shown again at its existing place in the full list, and
                // index is ignored.
                if (_allNodes.Contains(node)) { this.ShowNode(node); return; }

                try
                {
                    // index counts in the visible list; the full-list position follows from it.
                    // Example: all [A,B,C], visible [A,C], Insert(1,X) makes visible [A,X,C]; A
                    // sits at 0 in the full list, so X goes to 1: [A,X,B,C].
                    _visibleNodes.Insert(index, node);
                    if (index == 0) _allNodes.Insert(0, node);
                    else if (index == _visibleNodes.Count - 1) _allNodes.Add(node);
                    else
                    {
                        var parent = _visibleNodes[index - 1];
                        var pid = _allNodes.IndexOf(parent);
                        _allNodes.Insert(pid + 1, node);
                    }
                }
                catch (ArgumentOutOfRangeException e)
                {
                    throw new XVK.XVKResourceNotFoundException(string.Format("Error inserting page node ({0}; {1}); nodes count more than index> {2}, {3}", index, node, _visibleNodes.Count, _allNodes.Count), e);
                }
				
				// The map is updated only once both lists have the node.
				_nodeMap[node.GetId()] = node;
			}

			/// <summary>
			/// For a node whose id has changed: it is found under the old guid and stored again
			/// under what GetId() now returns.
			/// </summary>
			public void Rekey(Guid guid)
            {
				jVJ.OVo node = this.GetNode(guid);

                if (node == null) return;

				_nodeMap.Remove(guid);
				_nodeMap[node.GetId()] = node;
            }
			
			public void FilterVisible(BGc.IGt<jVJ.OVo> nodes)
            {
                this._visibleNodes.Remove (nodes);
            }
			
			/// <summary>
			/// Takes every following node deeper than parent until one at parent's depth or
			/// shallower. Example: indents A0,B1,C2,D1,E0 give A's descendants B,C,D.
			/// </summary>
			public BGc.IGt<jVJ.OVo> GetDescendants(jVJ.OVo parent)
			{
				var list = new BGc.IGt<jVJ.OVo>();
				var itemPosition = _allNodes.IndexOf(parent);
				if (itemPosition >= 0)
				{
					var pindent = parent.Indent;
					for (var i = itemPosition + 1; i < _allNodes.Count; i++)
					{
						jVJ.OVo newNode = _allNodes[i];
						if (newNode.Indent <= pindent) break;
						list.Add(newNode);
					}
				}
				return list;
			}

			public void ShowAll()
            {
				// Rebuilds the visible list as a full copy in order, calling VOUI with false
				// before the bulk add and with true after it.
				_visibleNodes.Clear();
				_visibleNodes.VOUI(false);
				foreach (jVJ.OVo n in _allNodes)
				{
					_visibleNodes.Add(n);
				}
				_visibleNodes.VOUI(true);
			}

			public void ShowNode(jVJ.OVo node)
            {
				if (this._visibleNodes.Contains(node)) return;

				int index = this._allNodes.IndexOf(node);
				if (index == 0)
				{
					this._visibleNodes.Insert(0, node);
					return;
				}

				if (index == this._allNodes.Count - 1)
				{
					this._visibleNodes.Add(node);
					return;
				}

				// Walks back through the full list to the nearest earlier node that is visible and
				// inserts after it, so the visible list keeps full-list order; if none is visible,
				// the node goes to the front.
				for (var i = index - 1; i != -1; i--)
				{
					jVJ.OVo pre;
					try
					{
						pre = _allNodes[i];
					}
					catch(ArgumentOutOfRangeException outex)
					{
						throw new Exception(string.Format("while trying to insert item ({0}); nodes count more than index {1}, {2}", i, _allNodes.Count, _visibleNodes.Count), outex);
					}

					var pindex = this._visibleNodes.IndexOf(pre);
					if (pindex != -1)
					{
						this._visibleNodes.Insert(pindex + 1, node);
						return;
					}
				}

				this._visibleNodes.Insert(0, node);
            }
			
			public jVJ.OVo GetNode(Guid guid)
			{
				return this._nodeMap[guid];
			}
		
            public IEnumerator<jVJ.OVo> GetEnumerator()
            {
                return this._visibleNodes.GetEnumerator();
            }
			
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

			public bool HasChildren(jVJ.OVo parent)
			{
				var itemPosition = this._allNodes.IndexOf(parent);
				
				// Only the node right after parent is checked, since in the flattened tree a first
				// child comes straight after its parent.
				if (itemPosition < this._allNodes.Count - 1)
                {
					return this._allNodes[itemPosition + 1].Indent > parent.Indent;
                }

				return false;
			}
			
			public bool HasVisibleChildren(jVJ.OVo parent)
			{
				var itemPosition = this._visibleNodes.IndexOf(parent);

				if (itemPosition < this._visibleNodes.Count - 1)
				{
					return this._visibleNodes[itemPosition + 1].Indent > parent.Indent;
				}

				return false;
			}
			
			/// <summary>
			/// Collects nodes exactly one level deeper, skips deeper ones and stops at the next
			/// node with parent's Indent.
			/// </summary>
			public IEnumerable<jVJ.OVo> GetChildren(jVJ.OVo parent)
			{
				var items = new System.Collections.Generic.List<jVJ.OVo>();
				
				var itemPosition = _allNodes.IndexOf(parent);

				if (itemPosition >= 0)
                {
					var pindent = parent.Indent;
					for (var i = itemPosition + 1; i < _allNodes.Count; i++)
					{
						jVJ.OVo newNode = _allNodes[i];
						
						if (newNode.Indent == pindent + 1) items.Add(newNode);
						else if (newNode.Indent == pindent) break;
					}
                }

                return items;
            }
			
			/// <summary>
			/// Same walk over the visible list, so hidden children are left out.
			/// </summary>
			public IEnumerable<jVJ.OVo> GetVisibleChildren(jVJ.OVo parent)
            {
                var items = new System.Collections.Generic.List<jVJ.OVo>();
				
                var itemPosition = _visibleNodes.IndexOf(parent);

				if (itemPosition >= 0)
                {
					var pindent = parent.Indent;
					for (var i = itemPosition + 1; i < _visibleNodes.Count; i++)
					{
						jVJ.OVo newNode = _visibleNodes[i];
						
						if (newNode.Indent == pindent + 1) items.Add(newNode);
						else if (newNode.Indent == pindent) break;
					}
                }

                return items;
			}

			/// <summary>
			/// Taken out of all three stores, so the node can no longer be found by Guid or shown
			/// again.
			/// </summary>
			public void Remove(jVJ.OVo treeNode)
            {
				_nodeMap.Remove(treeNode.GetId());
				_visibleNodes.Remove(treeNode);
                _allNodes.Remove(treeNode);
			}
		}
    }
}
