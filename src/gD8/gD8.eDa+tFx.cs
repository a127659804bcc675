/*
 * Merges a list of items from another file with the local list, using a copy list as the common
 * base, and orders the result by position. It also reacts to a finished boolean task, compares a
 * Guid with the stored qqcG, and pairs two fIG.OIq values with Guid-to-g9f lookups in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MryA;
using s9X;
using uUv;

namespace gD8
{
    public partial class eDa
    {
        public partial class tFx
        {
            /// <summary>
            /// 合并pages和另一个文件的list的差异到一个list里，并根据pages的顺序重新排序
            /// </summary>
            /// <param name="otherList">对方文件的list</param>
            /// <param name="localList">本地(自己)文件的list</param>
            /// <param name="copyList">copy文件的list</param>
            /// <param name="criteria">copy crit</param>
            /// <param name="selector">取page唯一id的方法</param>
            private List<TItem> hqn5<TItem, TKey>(List<TItem> otherList, List<TItem> localList, List<TItem> copyList, SzW.rz2 criteria, Func<TItem, TKey> selector, Func<TItem, TItem, bool> isSame) where TItem : pryg
            {
                // Three-way merge: otherList is compared against the copy (base) list to decide
                // whether each of its items is taken via KngJ or replaced by the local item.
                var myList = localList ;
                var oldList = copyList ;
                var myIds = myList.Select(selector).ToList() ;

                var ids = otherList.Select(selector).ToList() ;
                var oldIds = oldList.Select(selector).ToList() ;

                var dest = new List<KeyValuePair<int, TItem>>(
                ) ;
                for (var i = 0 ; i < ids.Count ; i++)
                {
                    var id = ids[i] ;
                    var index = oldIds.IndexOf(id) ;
                    var myIndex = myIds.IndexOf(id) ;
                    // An item at the same position in other and copy keeps its local position;
                    // otherwise it takes its position in other.
                    var selectIndex = i == index ? myIndex : i ;
                    var current = otherList[i] ;

                    if (index >= 0)
                    {
                        var old = oldList[index] ;
                        // Changed relative to the copy: the other side's version wins.
                        if (!isSame(old, current))
                        {
                            dest.Add(new KeyValuePair<int, TItem>(selectIndex, (TItem)current.KngJ(criteria, false)));
                        } else if (myIndex >= 0)
                        {
                            var my = myList[myIndex] ;
                            dest.Add(new KeyValuePair<int, TItem>(selectIndex, my));
                        }
                    }
                    else
                    {
                        // Items missing from the copy are new on the other side and are always
                        // taken.
                        dest.Add(new KeyValuePair<int, TItem>(selectIndex, (TItem)current.KngJ(criteria, false))) ;
                    }
                }

                // Local-only items keep their local index as sort key. Example: other [A,B,C],
                // copy [A,B], local [B,A,D] gives keys B0, A1, C2, D2, so the stable OrderBy
                // yields B, A, C, D.
                var myRestIndexes = myIds.Except(ids).Select(i => myIds.IndexOf(i)).ToList();
                dest.AddRange(myRestIndexes.Select(i => new KeyValuePair<int, TItem>(i, myList[i])));
                return FHt.jHD.i2eD(dest.OrderBy(p => p.Key).Select(p => p.Value), selector).ToList();
            }

            private void xqnJ(bool value)
            {
                DqcS = value ;
            }

            private void Xqn4(Task<bool> task)
            {
                // Only a task that completed with true, while VqnL() is false, triggers dqqQ. A
                // false result or a cancelled task does nothing.
                if (task.Status == TaskStatus.RanToCompletion && task.Result && !VqnL())
                {
                    dqqQ(HqnK().FYVF()) ;
                }
                else if (task.IsFaulted && !(task.Exception?.InnerException is SUh))
                {
                    TqcJ = true ;
                }
            }

            private bool aqnd(Guid id)
            {
                // True for any id other than the stored qqcG.
                return id != qqcG ;
            }

            /// <summary>
            /// Holds Guid-to-g9f and g9f-to-Guid dictionaries for a left and a right fIG.OIq. The
            /// getters return the stored dictionaries themselves, not copies.
            /// </summary>
            private class sF3
            {
                private Dictionary<Guid, g9f> leftById ;
                private Dictionary<Guid, g9f> rightById ;
                private Dictionary<g9f, Guid> leftIds ;
                private Dictionary<g9f, Guid> rightIds ;
                public Dictionary<Guid, g9f> kqIP()
                {
                    return leftById;
                }

                private void SetLeftById(Dictionary<Guid, g9f> value)
                {
                    leftById = value ;
                }

                public Dictionary<Guid, g9f> TqIM()
                {
                    return rightById;
                }

                private void SetRightById(Dictionary<Guid, g9f> value)
                {
                    rightById = value ;
                }

                public Dictionary<g9f, Guid> DqIV()
                {
                    return leftIds;
                }

                private void SetLeftIds(Dictionary<g9f, Guid> value)
                {
                    leftIds = value ;
                }

                public Dictionary<g9f, Guid> AqIv()
                {
                    return rightIds;
                }

                private void SetRightIds(Dictionary<g9f, Guid> value)
                {
                    rightIds = value ;
                }

                /// <summary>
                /// All four dictionaries are set only here, from XgJV (by id) and LgJD (by item).
                /// </summary>
                public sF3(fIG.OIq left, fIG.OIq right)
                {
                    SetLeftById(fIG.OIq.XgJV(left)) ;
                    SetRightById(fIG.OIq.XgJV(right)) ;
                    SetLeftIds(fIG.OIq.LgJD(left)) ;
                    SetRightIds(fIG.OIq.LgJD(right)) ;
                }
            }
        }
    }
}
