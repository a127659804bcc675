/*
 * Implements an IList of nodes by pairing a List with a Dictionary from each node to its position,
 * so Contains, and IndexOf when KVxy() is true, avoid a linear search. Add, Insert and the indexer
 * setter write the Dictionary whether or not KVxy() is true, so its keys track membership. Insert
 * shifts the stored positions of later nodes itself. RemoveAt, and Remove when KVxy() is true,
 * pass the removed index to oVxV. When KVxy() is false, IndexOf falls back to List.IndexOf and
 * stored positions are not shifted.
 */
using System.Collections;
using System.Collections.Generic;

namespace SZF
{
    public partial class TZL
    {
        private partial class UVxN : IList<fD0.rDe>
        {
            public UVxN()
            {
                wVxO = new List<fD0.rDe>();
                mVxA = new Dictionary<fD0.rDe, int>();
            }

            /// <summary>
            /// Adds one to the stored position of every item after start, and is called right after
            /// an insert at start. Example: [A, B, C] with Insert(1, X) gives [A, X, B, C]; B goes
            /// from 1 to 2 and C from 2 to 3. Does nothing when KVxy() is false.
            /// </summary>
            private void ShiftIndexes(int start)
            {
                if (!KVxy())
                {
                    return;
                }
                for (int i = start + 1; i < wVxO.Count; i++)
                {
                    Dictionary<fD0.rDe, int> dictionary = mVxA;
                    fD0.rDe key = wVxO[i];
                    int num = dictionary[key];
                    dictionary[key] = num + 1;
                }
            }

            public IEnumerator<fD0.rDe> GetEnumerator()
            {
                return wVxO.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Add(fD0.rDe item)
            {
                wVxO.Add(item);
                mVxA[item] = wVxO.Count - 1;
            }

            public void Clear()
            {
                mVxA.Clear();
                wVxO.Clear();
            }

            /// <summary>
            /// Uses the Dictionary keys, which Add, Insert, removal and the setter maintain
            /// regardless of KVxy().
            /// </summary>
            public bool Contains(fD0.rDe item)
            {
                return mVxA.ContainsKey(item);
            }

            public void CopyTo(fD0.rDe[] array, int arrayIndex)
            {
                wVxO.CopyTo(array, arrayIndex);
            }

            /// <summary>
            /// With KVxy() true, the position is read first so oVxV can adjust the later entries.
            /// Otherwise both removals happen without reindexing, and the result comes from the
            /// Dictionary.
            /// </summary>
            public bool Remove(fD0.rDe item)
            {
                if (KVxy())
                {
                    int index = IndexOf(item);
                    if (index <= -1)
                    {
                        return false;
                    }
                    wVxO.Remove(item);
                    mVxA.Remove(item);
                    oVxV(index);
                    return true;
                }
                wVxO.Remove(item);
                return mVxA.Remove(item);
            }

            /// <summary>
            /// Rebuilds both structures from the list the eVaz.mVap helpers return for the current
            /// items and nodes, numbering positions from 0. Afterwards each stored position matches
            /// the list even if earlier ones were stale.
            /// </summary>
            public void Remove(zVPW.PVPe<fD0.rDe> nodes)
            {
                List<fD0.rDe> list = eVaz.mVap.lVD1<fD0.rDe>(eVaz.mVap.EVkH<fD0.rDe>(wVxO, nodes));
                wVxO.Clear();
                mVxA.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    fD0.rDe treeNode = list[i];
                    wVxO.Add(treeNode);
                    mVxA[treeNode] = i;
                }
            }

            public int Count => wVxO.Count;

            public bool IsReadOnly => false;

            /// <summary>
            /// Dictionary lookup when KVxy() is true, linear List.IndexOf otherwise; both give -1
            /// for an absent item.
            /// </summary>
            public int IndexOf(fD0.rDe item)
            {
                if (KVxy())
                {
                    if (mVxA.ContainsKey(item))
                    {
                        return mVxA[item];
                    }
                    return -1;
                }
                return wVxO.IndexOf(item);
            }

            public void Insert(int index, fD0.rDe item)
            {
                wVxO.Insert(index, item);
                mVxA[item] = index;
                ShiftIndexes(index);
            }

            public void RemoveAt(int index)
            {
                fD0.rDe item = eVaz.mVap.yVRs<fD0.rDe>(wVxO, index);
                wVxO.RemoveAt(index);
                mVxA.Remove(item);
                oVxV(index);
            }

            public fD0.rDe this[int index]
            {
                get
                {
                    return wVxO[index];
                }
                // Moves the Dictionary entry from the replaced node to the new one at the same
                // position; other positions are left unchanged.
                set
                {
                    fD0.rDe treeNode = wVxO[index];
                    wVxO[index] = value;
                    mVxA.Remove(treeNode);
                    mVxA[value] = index;
                }
            }
        }
    }
}
