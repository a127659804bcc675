/*
 * Keeps object lists whose items must share one R0Tc() value, and a list that reports itself as
 * read-only. SameContainerObjectList.Add takes the first item's R0Tc() as the rule for every later
 * item, and throws with a message describing the contents on a mismatch. Clear raises
 * CollectionChanged with the removed items. IsContainedOrNested can walk up the R0Tc() chain to
 * find an item.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Quaratia.DocumentModel.Objects;
using hF7;
using global::Events;
using nF8;
using uv8;
using wja;
using wxDc;
using YJv;
using BtB = System.IO.Path;
using VwR = System.IO.File;
using Wgh;
using VxDz;
namespace hF7
{
    #region Source
    public class SameContainerObjectList : qFa
    {
        #region Members and Constructor

        /// <summary>
        /// Created on the first subscription, so until then Remove and Raise do nothing.
        /// </summary>
        private global::Events.WeakEvent<Tvu<oJ2>> collectionChangedHandlers = null;
        internal static SameContainerObjectList instance = null;
        public SameContainerObjectList()
        {
            txDm.oWct5B();
        }

        public SameContainerObjectList(SameContainerObjectList source) : base(source)
        {
            txDm.oWct5B();
        }

        /// <summary>A list holding only the given object.</summary>
        public SameContainerObjectList(oJ2 item) : this()
        {
            Add(item);
        }

        #endregion
        #region Member Functions

        /// <summary>
        /// An empty list accepts any object. Otherwise the first item's R0Tc() is compared with ==
        /// to the new object's, so two nulls also count as the same.
        /// </summary>
        public bool HasSameContainer(oJ2 newObject)
        {
            if (Count == 0)
                return true;
            return this[0].R0Tc() == newObject.R0Tc();
        }
        public override void Add(oJ2 obj)
        {
            if (IsReadOnly)
                throw new System.NotSupportedException(FxDB.bJku(294834));
            // When j0Wm(obj) is true, the call returns without adding and without throwing.
            if (j0Wm(obj)) return;
            if(HasSameContainer(obj))
                base.Add(obj);
            else
            {
                // A mismatch where either side's R0Tc() is null is dropped silently. For example,
                // if the first item's R0Tc() is null and obj's is not, obj is ignored.
                if (obj.R0Tc() == null || ((Count > 0) && (this[0].R0Tc() == null))) return;
                string msg = FxDB.bJku(294884);
                // The message holds the count, then each current item's type name and R0Tc(), then
                // the rejected object's.
                msg += FxDB.bJku(294966) + Count.ToString() + FxDB.bJku(2700);
                foreach (oJ2 org in this)
                {
                    if (org == null)
                        msg += FxDB.bJku(294984);
                    else
                        msg += org.ActualTypeName + FxDB.bJku(162) + (org.R0Tc()?.ToString() ?? FxDB.bJku(295018)) + FxDB.bJku(2700);
                }
                msg += obj.ActualTypeName + FxDB.bJku(162) + (obj.R0Tc() == null ? null : obj.R0Tc().ToString()) + FxDB.bJku(2700);
                throw new System.Exception(msg);
            }
        }

        public event EventHandler<Tvu<oJ2>> CollectionChanged
        {
            add { if (collectionChangedHandlers == null)collectionChangedHandlers = new global::Events.WeakEvent<Tvu<oJ2>>(); collectionChangedHandlers.Add(value, true);}
            remove { collectionChangedHandlers?.Remove(value); }
        }
        private void RaiseCollectionChanged(Tvu<oJ2> e) { collectionChangedHandlers?.Raise(this, e); }

        public override void Clear()
        {
            if (IsReadOnly)
                throw new System.NotSupportedException(FxDB.bJku(294834));
            // Built from the list before base.Clear runs, and passed in the event argument.
            List<oJ2> old = zgc.ITqD<oJ2>(this);
            base.Clear();
            RaiseCollectionChanged(new Tvu<oJ2>(old));
        }

        public bool IsContainedOrNested(oJ2 obj, bool isCheckObj = false, bool parent = false)
        {
            // With parent set, the search starts from obj.T0T5() and not from obj itself.
            if (parent) obj = obj.T0T5();
            if (j0Wm(obj))
                return true;
            if (isCheckObj)
            {
                if (obj.R0Tc() is oJ2 c)
                {
                    // Recurses on the R0Tc() value with parent left false. The climb stops with
                    // false once R0Tc() is not an oJ2, null included.
                    return IsContainedOrNested(c, true);
                }
            }
            return false;
        }

        static internal bool IsInstanceNull() { return SameContainerObjectList.instance == null; }
        static internal SameContainerObjectList GetInstance() { return SameContainerObjectList.instance; }
        #endregion
    }
    #endregion
}

namespace gFu
{
    #region Source
    /// <summary>
    /// Collection of DiagramObjects with specific features. 
    /// It's a readonly collection.
    /// </summary>
    public class ReadOnlyObjectList : qFa, IReadOnlyCollection<oJ2>
    {
        #region Members and Constructor

        private readonly bool isReadOnly;

        public override bool IsReadOnly
        { get { return isReadOnly; } }

        /// <summary>
        /// Items are passed to the base constructor. isReadOnly is set to true here and never
        /// changed, so IsReadOnly always returns true.
        /// </summary>
        public ReadOnlyObjectList(IEnumerable<oJ2> items) : base(items)
        {
            txDm.oWct5B();
            isReadOnly = true;
        }

        #endregion
    }
    #endregion
}
