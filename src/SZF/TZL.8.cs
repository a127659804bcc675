/*
 * Keeps a tree flattened into one ordered list, where a node's subtree is the run of following
 * nodes with a larger Indent. Alongside it sit a visible subset in the same relative order and a
 * map from each node's XLZw() value to the node. TreeNodeList's Insert, Show, ShowAll and
 * RemoveVisible change which nodes are visible. GetDescendants, HasChildren and GetChildren read
 * structure from the full list, and their Visible variants read it from the shown one. Count, the
 * int indexer and enumeration all work on the visible list, so callers see only shown nodes unless
 * they use AllNodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SZF
{
    public partial class TZL : YOL6.TOLR
    {
        public class NodeEventArgs : EventArgs
        {
            private readonly fD0.rDe node;

            /// <summary>
            /// Mutable so that whoever receives the args can record that the node was dealt with;
            /// it is false until set.
            /// </summary>
            private bool handled;

            public fD0.rDe Node => node;

            public bool Handled
            {
                get { return handled; }
                set { handled = value; }
            }

            public NodeEventArgs(fD0.rDe node)
            {
                this.node = node;
            }
        }

        protected class TreeNodeList : IEnumerable<fD0.rDe>
        {
            /// <summary>
            /// Every node in tree order, hidden ones included; the Indent-based scans depend on
            /// this order.
            /// </summary>
            private readonly TZL.UVxN allNodes;

            /// <summary>
            /// Keyed by each node's XLZw() value; Insert, the indexer setter and UpdateId write it,
            /// while Remove and Clear delete from it.
            /// </summary>
            private readonly VVJB.cVJj<Guid, fD0.rDe> nodesById;

            /// <summary>
            /// Subset of allNodes in the same relative order; Count, the indexer and enumeration
            /// expose only this list.
            /// </summary>
            private readonly TZL.UVxN visibleNodes;

            public TreeNodeList()
            {
                allNodes = new TZL.UVxN();
                nodesById = new VVJB.cVJj<Guid, fD0.rDe>();
                visibleNodes = new TZL.UVxN();
            }

            /// <summary>
            /// Write-only; forwards the flag to XVx1 on both lists, the same call ShowAll makes
            /// around its bulk copy.
            /// </summary>
            public bool IndexingEnabled
            {
                set
                {
                    allNodes.XVx1(value);
                    visibleNodes.XVx1(value);
                }
            }

            public int IndexOfVisible(fD0.rDe node)
            {
                return visibleNodes.IndexOf(node);
            }

            /// <summary>
            /// Resolves the id through nodesById first. A null result gives -1, and so does a node
            /// that is mapped but hidden.
            /// </summary>
            public int IndexOfVisible(Guid id)
            {
                fD0.rDe node = nodesById[id];
                if (node != null)
                {
                    return visibleNodes.IndexOf(node);
                }
                return -1;
            }

            public int Count => visibleNodes.Count;

            public IEnumerable<fD0.rDe> AllNodes => allNodes;

            /// <summary>
            /// Reads and writes by visible position, not by position in allNodes.
            /// </summary>
            public fD0.rDe this[int index]
            {
                get
                {
                    return visibleNodes[index];
                }
                // Writes only visibleNodes and the id map; allNodes keeps its order, so the value
                // is not placed in the full list here.
                set
                {
                    visibleNodes[index] = value;
                    nodesById[value.XLZw()] = value;
                }
            }

            public void Clear()
            {
                allNodes.Clear();
                visibleNodes.Clear();
                nodesById.Clear();
            }

            /// <summary>
            /// Adds a new node at a visible position and derives its place in allNodes from the
            /// visible neighbour before it. A node already in allNodes is shown again at its tree
            /// position instead, and index is ignored.
            /// </summary>
            public void Insert(int index, fD0.rDe node)
            {
                if (!allNodes.Contains(node))
                {
                    try
                    {
                        visibleNodes.Insert(index, node);
                        // The end check runs after the visible insert, so Count - 1 means the node
                        // was appended at the visible end, and it goes to the end of the full list
                        // too.
                        if (index == 0)
                        {
                            allNodes.Insert(0, node);
                        }
                        else if (index == visibleNodes.Count - 1)
                        {
                            allNodes.Add(node);
                        }
                        else
                        {
                            // Example: visible [A, C], all [A, B, C], Insert(1, X). Visible
                            // becomes [A, X, C], previous is A at position 0, so all becomes [A,
                            // X, B, C], directly after A and ahead of hidden B.
                            fD0.rDe previous = visibleNodes[index - 1];
                            int position = allNodes.IndexOf(previous);
                            allNodes.Insert(position + 1, node);
                        }
                    }
                    catch (ArgumentOutOfRangeException innerException)
                    {
                        // An out-of-range index from either list is rethrown with the index, the
                        // node and both counts.
                        throw new VlG.ul3(string.Format(lLQ0.ELQe.ULf1(207756), new object[]
                        {
                            index,
                            node,
                            visibleNodes.Count,
                            allNodes.Count
                        }), innerException);
                    }
                    // Mapped only after both lists accepted the node, so a failed insert leaves no
                    // id entry.
                    nodesById[node.XLZw()] = node;
                }
                else
                {
                    Show(node);
                }
            }

            /// <summary>
            /// Call after the node's XLZw() value has changed: the node is found under oldId, that
            /// key is dropped, and the node is stored under its current id. An unknown oldId does
            /// nothing.
            /// </summary>
            public void UpdateId(Guid oldId)
            {
                fD0.rDe node = Find(oldId);
                if (node != null)
                {
                    nodesById.Remove(oldId);
                    nodesById[node.XLZw()] = node;
                }
            }

            /// <summary>
            /// Hides nodes without touching allNodes or the id map, so Show or ShowAll can bring
            /// them back.
            /// </summary>
            public void RemoveVisible(zVPW.PVPe<fD0.rDe> nodes)
            {
                visibleNodes.Remove(nodes);
            }

            /// <summary>
            /// Collects following nodes in allNodes while their Indent is larger, stopping at the
            /// first one at or above the node's level. For A(0), B(1), C(2), D(1), E(0), A yields
            /// B, C, D. Hidden nodes are included, and a node not in allNodes yields an empty list.
            /// </summary>
            public zVPW.PVPe<fD0.rDe> GetDescendants(fD0.rDe node)
            {
                zVPW.PVPe<fD0.rDe> descendants = new zVPW.PVPe<fD0.rDe>();
                int index = allNodes.IndexOf(node);
                if (index >= 0)
                {
                    int indent = node.Indent;
                    int i = index + 1;
                    while (i < allNodes.Count)
                    {
                        fD0.rDe treeNode = allNodes[i];
                        if (treeNode.Indent <= indent)
                        {
                            break;
                        }
                        descendants.Add(treeNode);
                        i++;
                    }
                }
                return descendants;
            }

            /// <summary>
            /// Rebuilds the visible list as an in-order copy of allNodes; XVx1 is set false during
            /// the copy and true afterwards.
            /// </summary>
            public void ShowAll()
            {
                visibleNodes.Clear();
                visibleNodes.XVx1(false);
                foreach (fD0.rDe treeNode in allNodes)
                {
                    visibleNodes.Add(treeNode);
                }
                visibleNodes.XVx1(true);
            }

            /// <summary>
            /// Puts a hidden node back after its nearest visible predecessor in allNodes, which
            /// keeps both lists in the same relative order. The first and last nodes of allNodes go
            /// straight to the visible front or end.
            /// </summary>
            public void Show(fD0.rDe node)
            {
                if (visibleNodes.Contains(node))
                {
                    return;
                }
                int index = allNodes.IndexOf(node);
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
                // Walks backwards from the node's predecessor. Example: all [A, B, C, D], visible
                // [A, D], Show(C). B is hidden and A is at visible index 0, so C goes to index 1,
                // giving [A, C, D].
                int i = index - 1;
                while (i != -1)
                {
                    fD0.rDe previous;
                    try
                    {
                        previous = allNodes[i];
                    }
                    catch (ArgumentOutOfRangeException innerException)
                    {
                        // Reports the position reached and both counts if allNodes rejects i.
                        throw new Exception(EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(207878), new object[]
                        {
                            i,
                            allNodes.Count,
                            visibleNodes.Count
                        }), innerException);
                    }
                    int visibleIndex = visibleNodes.IndexOf(previous);
                    i--;
                    if (visibleIndex != -1)
                    {
                        visibleNodes.Insert(visibleIndex + 1, node);
                        return;
                    }
                }
                // No earlier node is visible, so the node becomes the first visible one.
                visibleNodes.Insert(0, node);
            }

            public fD0.rDe Find(Guid id)
            {
                return nodesById[id];
            }

            public IEnumerator<fD0.rDe> GetEnumerator()
            {
                return visibleNodes.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// True when the next node in allNodes is indented deeper; the last node gives false.
            /// </summary>
            public bool HasChildren(fD0.rDe node)
            {
                int index = allNodes.IndexOf(node);
                if (index < allNodes.Count - 1)
                {
                    return allNodes[index + 1].Indent > node.Indent;
                }
                return false;
            }

            /// <summary>
            /// Same test on visibleNodes, so a node whose descendants are all hidden gives false
            /// here while HasChildren gives true.
            /// </summary>
            public bool HasVisibleChildren(fD0.rDe node)
            {
                int index = visibleNodes.IndexOf(node);
                if (index < visibleNodes.Count - 1)
                {
                    return visibleNodes[index + 1].Indent > node.Indent;
                }
                return false;
            }

            /// <summary>
            /// Direct children are the following nodes exactly one Indent deeper; the scan ends at
            /// the first later node with the node's own Indent. For A(0), B(1), C(2), D(1), E(0), A
            /// yields B and D, skipping the grandchild C.
            /// </summary>
            public IEnumerable<fD0.rDe> GetChildren(fD0.rDe node)
            {
                List<fD0.rDe> list = new List<fD0.rDe>();
                int index = allNodes.IndexOf(node);
                if (index >= 0)
                {
                    int indent = node.Indent;
                    int i = index + 1;
                    while (i < allNodes.Count)
                    {
                        fD0.rDe treeNode = allNodes[i];
                        if (treeNode.Indent == indent + 1)
                        {
                            list.Add(treeNode);
                        }
                        else if (treeNode.Indent == indent)
                        {
                            break;
                        }
                        i++;
                    }
                }
                return list;
            }

            /// <summary>
            /// Same scan over visibleNodes, so hidden children are left out; each call returns a
            /// new list.
            /// </summary>
            public IEnumerable<fD0.rDe> GetVisibleChildren(fD0.rDe node)
            {
                List<fD0.rDe> list = new List<fD0.rDe>();
                int index = visibleNodes.IndexOf(node);
                if (index >= 0)
                {
                    int indent = node.Indent;
                    int i = index + 1;
                    while (i < visibleNodes.Count)
                    {
                        fD0.rDe treeNode = visibleNodes[i];
                        if (treeNode.Indent == indent + 1)
                        {
                            list.Add(treeNode);
                        }
                        else if (treeNode.Indent == indent)
                        {
                            break;
                        }
                        i++;
                    }
                }
                return list;
            }

            /// <summary>
            /// Drops the node from both lists and from the id map, keyed by its current XLZw()
            /// value.
            /// </summary>
            public void Remove(fD0.rDe treeNode)
            {
                visibleNodes.Remove(treeNode);
                allNodes.Remove(treeNode);
                nodesById.Remove(treeNode.XLZw());
            }
        }
    }
}
