/*
 * Nested collection types keep a tree of ElementBase nodes as flat lists, where each node's Indent
 * gives its depth and its descendants follow it. KeS pairs a List with a Dictionary from item to
 * position, so IndexOf and Contains can use the map instead of scanning. SeK holds three stores
 * built from these: allNodes with every node, visibleNodes with the shown subset in the same
 * relative order, and a map from id to node. SeK's Count, indexer and enumeration all refer to the
 * visible nodes, while its structure queries scan either list by Indent. Pee carries one node and
 * a handled flag as event arguments.
 */
using System.Collections.Generic;
using Jr9;
using sPO;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using tQX;
using Wgh;
using uUy = global::MelsaVan.StringExtensions;
using wQA;
using wxDc;
using Gnl;
using fQd;
using System.Collections;

namespace fQd
{
    public partial class wQx : Unr
    {
        private partial class KeS : IList<ElementBase>
        {
            #region Public Properties

            public IEnumerator<ElementBase> GetEnumerator()
            {
                return ByDa.GetEnumerator();
            }

            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(ElementBase item)
            {
                ByDa.Add(item);
                // The new item is mapped to Count-1 after appending. Adding an item that is
                // already present overwrites its map entry with the newer position, while the list
                // keeps both copies.
                wyDi[item] = ByDa.Count - 1;
            }

            public void Clear()
            {
                ByDa.Clear();
                wyDi.Clear();
            }

            public bool Contains(ElementBase item)
            {
                // Contains answers from the map keys alone, with no scan of ByDa.
                return wyDi.ContainsKey(item);
            }

            public void CopyTo(ElementBase[] array, int arrayIndex)
            {
                ByDa.CopyTo(array, arrayIndex);
            }

            public bool Remove(ElementBase item)
            {
                // When YyDO() is false, IyDq is not called. The result comes from the map removal,
                // so an item without a map key reports false even if ByDa held it.
                if (!YyDO())
                {
                    ByDa.Remove(item);
                    return wyDi.Remove(item);
                }

                // When YyDO() is true, the position comes from the map. After both removals, IyDq
                // receives that former position, the slot the following items have just moved
                // into.
                var index = IndexOf(item);

                if (index > -1)
                {
                    ByDa.Remove(item);
                    wyDi.Remove(item);
                    IyDq(index);

                    return true;
                }

                return false;
            }

            public void Remove(brh<ElementBase> nodes)
            {
                // Both stores are rebuilt from the result of zgc.ITqD, and each item is mapped to
                // its new position i. Positions are therefore consistent afterwards without IyDq
                // and regardless of YyDO().
                var remaining = zgc.ITqD(zgc.jTun(ByDa, nodes));

                ByDa.Clear();
                wyDi.Clear();

                for (int i = 0; i < remaining.Count; ++i)
                {
                    var node = remaining[i];

                    ByDa.Add(node);
                    wyDi[node] = i;
                }
            }

            public int Count { get { return ByDa.Count; } }
            public bool IsReadOnly { get { return false; } }

            public int IndexOf(ElementBase item)
            {
                // Without YyDO(), this is a linear search that returns the first occurrence. With
                // it, the answer is the map entry, or -1 when the item has no key.
                if (!YyDO())
                    return ByDa.IndexOf(item);

                if (wyDi.ContainsKey(item) == false)
                    return -1;

                return wyDi[item];
            }

            public void Insert(int index, ElementBase item)
            {
                // Insert writes the map entry and calls TyD4 with the index whatever YyDO()
                // returns.
                ByDa.Insert(index, item);
                wyDi[item] = index;
                TyD4(index);
            }

            public void RemoveAt(int index)
            {
                // The element is read before removal so that its map key can be dropped; IyDq then
                // receives the freed position.
                ElementBase removed = zgc.uT4I(ByDa, index);
                ByDa.RemoveAt(index);
                wyDi.Remove(removed);
                IyDq(index);
            }

            public ElementBase this[int index]
            {
                get { return ByDa[index]; }
                set
                {
                    // The map key moves from the old element to the new one at the same position.
                    // If value is the same element, the remove and re-add leave its entry as
                    // before.
                    ElementBase previous = ByDa[index];
                    ByDa[index] = value;
                    wyDi.Remove(previous);
                    wyDi[value] = index;
                }
            }

            #endregion

            #region Constructors

            public KeS()
            {
                ByDa = new List<ElementBase>();
                wyDi = new Dictionary<ElementBase, int>();
            }
            #endregion

        }
        /// <summary>
        /// Keeps the full node order, the visible subset and the id lookup in step. Hiding and
        /// showing move nodes in and out of visibleNodes only.
        /// </summary>
        protected class SeK : IEnumerable<ElementBase>
        {
            #region Private Fields

            /// <summary>
            /// Holds every node, hidden or shown. The Indent scans in ByDK, lyDZ and uyDI depend on
            /// descendants following their parent here.
            /// </summary>
            private readonly KeS allNodes;
            /// <summary>
            /// Maps each node's GetId() to the node; it is filled by Insert and the indexer setter.
            /// </summary>
            private readonly LPv<Guid, ElementBase> nodesById;

            /// <summary>
            /// Holds the shown nodes in allNodes order; Count, the indexer and enumeration read
            /// this list.
            /// </summary>
            private readonly KeS visibleNodes;

            #endregion

            #region Public Properties

            [SpecialName]
            public void xyDb(bool value)
            {
                visibleNodes.DyDR(value);
                allNodes.DyDR(value);
            }

            public int qyDP(ElementBase node)
            {
                return visibleNodes.IndexOf(node);
            }

            public int tyDk(Guid id)
            {
                // A node that exists but is hidden is not in visibleNodes, so IndexOf gives -1 for
                // it.
                ElementBase node = hyDE(id);
                if (node != null)
                {
                    return visibleNodes.IndexOf(node);
                }

                return -1;
            }

            public int Count { get { return visibleNodes.Count; } }

            [SpecialName]
            public IEnumerable<ElementBase> QyDo()
            {
                // Unlike enumerating this class, this returns hidden nodes too.
                return allNodes;
            }

            public ElementBase this[int index]
            {
                get { return visibleNodes[index];}
                set {
                    // Only visibleNodes and the id map change here; allNodes keeps the node it
                    // had.
                    visibleNodes[index] = value;
                    nodesById[value.GetId()] = value;
                }
            }

            public void Clear()
            {
                visibleNodes.Clear();
                nodesById.Clear();
                allNodes.Clear();
            }

            public void Insert(int index, ElementBase node)
            {
                // A known node is not added twice. TyDG shows it at the place allNodes implies,
                // and the index argument is ignored.
                if (allNodes.Contains(node))
                {
                    TyDG(node);
                    return;
                }

                try
                {
                    visibleNodes.Insert(index, node);

                    // The node's place in allNodes follows its new visible neighbours. Example:
                    // allNodes [A,B,C], visible [A,C], inserting X at 1 gives visible [A,X,C].
                    // Since 1 is not the last index (2), previous is A at allNodes index 0, so X
                    // goes in at 1, giving [A,X,B,C], ahead of hidden B.
                    if (index == 0)
                    {
                        allNodes.Insert(0, node);
                    }
                    else
                    {
                        ElementBase previous;
                        int previousIndex;
                        if (index == visibleNodes.Count - 1)
                        {
                            allNodes.Add(node);    
                        }
                        else
                        {
                            previous = visibleNodes[index - 1];
                            previousIndex = allNodes.IndexOf(previous);

                            allNodes.Insert(previousIndex + 1, node);
                        }
                    }
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    // The exception message carries the index, the node and both counts. In this
                    // case the id map is not updated.
                    throw new fQH(string.Format(FxDB.bJku(202910), index, node, visibleNodes.Count, allNodes.Count), ex);
                }

                nodesById[node.GetId()] = node;
            }

            public void ryD3(Guid id)
            {
                ElementBase node = hyDE(id);

                if (node != null)
                {
                    // Removing the entry and storing the node under GetId() re-keys it, so a node
                    // whose id changed is found by its new id.
                    nodesById.Remove(id);
                    nodesById[node.GetId()] = node;
                }
            }

            public void FyD1(brh<ElementBase> nodes)
            {
                // This only hides the nodes: they stay in allNodes and the id map, so TyDG can
                // show them again.
                visibleNodes.Remove(nodes);
            }

            public brh<ElementBase> ByDK(ElementBase parent)
            {
                var descendants = new brh<ElementBase>();

                // Descendants are the run after parent with a greater Indent. Example: parent
                // Indent 1 followed by Indents 2,3,2,1 gives three nodes. An unknown parent yields
                // an empty set.
                int start = allNodes.IndexOf(parent);
                if (start >= 0)
                {
                    int indent = parent.Indent;

                    for (int i = start + 1; i < allNodes.Count; i++)
                    {
                        ElementBase node = allNodes[i];
                        if (node.Indent <= indent)
                            break;
                        descendants.Add(node);
                    }
                }

                return descendants;
            }

            public void tyDQ()
            {
                // Every node becomes visible in allNodes order. DyDR receives false for the bulk
                // copy and true afterwards, whatever the value was before.
                visibleNodes.Clear();

                visibleNodes.DyDR(false);

                // This loop acts like a foreach: the finally block disposes the enumerator even if
                // Add throws.
                var enumerator = allNodes.GetEnumerator();

                try
                {
                    while (enumerator.MoveNext())
                    {
                        ElementBase node = enumerator.Current;
                        visibleNodes.Add(node);
                    }
                }
                finally
                {
                    if (enumerator != null)
                        enumerator.Dispose();
                }

                visibleNodes.DyDR(true);
            }

            public void TyDG(ElementBase node)
            {
                if (visibleNodes.Contains(node))
                    return;

                int index = allNodes.IndexOf(node);

                // The first and last nodes of allNodes go straight to the matching end of
                // visibleNodes.
                if (index == 0)
                {
                    visibleNodes.Insert(0, node);
                    return;
                }

                if (index == allNodes.Count - 1)
                {
                    visibleNodes.Add(node);
                    return;
                }

                // Otherwise, the loop walks back to the nearest earlier node that is visible and
                // inserts right after it, or at the front if none is. Example: allNodes [A,B,C,D],
                // visible [A,D], showing C: B is hidden, A sits at visible index 0, so C is
                // inserted at 1, giving [A,C,D].
                int i = index - 1;

                while (i != -1)
                {
                    ElementBase previous;

                    try
                    {
                        previous = allNodes[i];
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        throw new Exception(uUy.FormatWith(FxDB.bJku(203032), new object[] { i, allNodes.Count, visibleNodes.Count }), ex);
                    }

                    int visibleIndex = visibleNodes.IndexOf(previous);
                    // i drops before the test below, so i == -1 there means the node at index 0
                    // was just checked and is hidden.
                    i--;

                    if (visibleIndex != -1)
                    {
                        visibleNodes.Insert(visibleIndex + 1, node);
                        return;
                    }

                    if (i == -1)
                    {
                        visibleNodes.Insert(0, node);
                        return;
                    }
                }
            }

            public ElementBase hyDE(Guid id)
            {
                return nodesById[id];
            }

            public IEnumerator<ElementBase> GetEnumerator()
            {
                return visibleNodes.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public bool uyDI(ElementBase node)
            {
                // Returns true when the next node in allNodes is deeper, meaning the node has
                // children at all. The last node returns false.
                int index = allNodes.IndexOf(node);
                if (index >= allNodes.Count - 1)
                    return false;

                if (allNodes[index + 1].Indent <= node.Indent)
                    return false;

                return true;
            }

            public bool SyDl(ElementBase node)
            {
                // This is the same test over visibleNodes, so it is true only while a child is
                // shown.
                int index = visibleNodes.IndexOf(node);
                if (index >= visibleNodes.Count - 1)
                    return false;

                if (visibleNodes[index + 1].Indent <= node.Indent)
                    return false;

                return true;
            }

            public IEnumerable<ElementBase> lyDZ(ElementBase parent)
            {
                List<ElementBase> children = new List<ElementBase>();

                // Only nodes exactly one level deeper are collected; deeper ones are skipped, and
                // the scan stops at the first node with the parent's Indent. Example: parent 0
                // followed by 1,2,1,0 gives two children.
                int start = allNodes.IndexOf(parent);

                if (start >= 0)
                {
                    int indent = parent.Indent;

                    for (int i = start + 1; i < allNodes.Count; i++)
                    {
                        ElementBase node = allNodes[i];

                        if (node.Indent == indent + 1)
                            children.Add(node);
                        else if (node.Indent == indent)
                            break;
                    }
                }

                return children;
            }

            public IEnumerable<ElementBase> hyDC(ElementBase parent)
            {
                List<ElementBase> children = new List<ElementBase>();

                // This is the same scan over visibleNodes, so hidden children are left out.
                int start = visibleNodes.IndexOf(parent);

                if (start >= 0)
                {
                    int indent = parent.Indent;

                    for (int i = start + 1; i < visibleNodes.Count; i++)
                    {
                        ElementBase node = visibleNodes[i];

                        if (node.Indent == indent + 1) 
                            children.Add(node);
                        else if (node.Indent == indent)
                            break;
                    }
                }

                return children;
            }

            #endregion

            public void Remove(ElementBase treeNode)
            {
                // Only this node leaves all three stores; its descendants stay.
                visibleNodes.Remove(treeNode);
                nodesById.Remove(treeNode.GetId());
                allNodes.Remove(treeNode);
            }

            public SeK()
            {
                allNodes = new KeS();
                nodesById = new LPv<Guid, ElementBase>();
                visibleNodes = new KeS();
            }
        }

        #region Routed Events
        /// <summary>
        /// Event arguments naming one node, with a handled flag that starts false, is set through
        /// uyDe and is read through IyD5.
        /// </summary>
        public class Pee : EventArgs
        {
            private readonly ElementBase node;
            private bool handled;

            #region Public Properties

            [SpecialName]
            public ElementBase ayD2()
            {
                return node;
            }

            [SpecialName]
            public bool IyD5()
            {
                return handled;
            }

            [SpecialName]
            public void uyDe(bool value)
            {
                handled = value;
            }

            #endregion

            #region Constructors

            public Pee(ElementBase node)
            {
                // The node is fixed here and cannot change afterwards.
                this.node = node;
            }

            #endregion

        }
        #endregion
    }
}
