/*
 * Keeps a list of diagram objects where adding an object is refused when one of its layer
 * ancestors is already listed, or when it is a layer and lV7l matches its nested objects against
 * the list. TryAdd does the checks through CanAdd; Add calls TryAdd and throws a diagnostic
 * exception for most refusals. Clear empties the list and then raises Cleared with the removed
 * items. ContainsSelfOrAncestor asks the same membership question, optionally climbing the parent
 * chain.
 */
using System;
using System.Collections.Generic;
using eI6b;
using vyxV;
using qIpQ;
using lIy9;
using C18p;
using eVaz;

namespace HIz6
{
    /// <summary>
    /// A list of diagram objects in which no object is an ancestor of another object in the list.
    /// </summary>
    public class TopLevelObjectList : tyxc
    {
        #region Events
        /// <summary>
        /// Created on the first subscription, so a list with no listeners never allocates it.
        /// </summary>
        private WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>> clearedHandlers;

        public event EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>> Cleared
        {
            add
            {
                if (clearedHandlers == null)
                    clearedHandlers = new WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>>();

                clearedHandlers.Add(value, true);
            }
            remove
            {
                // Removing a handler before any was added is ignored.
                if (clearedHandlers == null) return;

                clearedHandlers.Remove(value);
            }
        }
        #endregion events

        public TopLevelObjectList()
        {
        }
        
        public TopLevelObjectList(FI6j obj)
        {
            Add(obj);
        }

        public TopLevelObjectList(TopLevelObjectList objs) : base(objs)
        {
        }

        /// <summary>
        /// Checks whether the object may be added next to the objects already in the list.
        /// </summary>
        public virtual bool CanAdd(FI6j obj)
        {
            // An empty list accepts any object; every later check compares against existing items.
            if (Count == 0)
                return true;

            FI6j first = this[0];

            // Objects with differing OI4z values may be mixed only when HIpS holds for both the
            // first item and the new one.
            if (first.OI4z() != obj.OI4z())
            {
                if (!qIpQ.WidgetTreeExtensions.HIpS(first) || !qIpQ.WidgetTreeExtensions.HIpS(obj))
                    return false;
            }

            Quaratia.DocumentModel.Objects.Layer layer = obj as Quaratia.DocumentModel.Objects.Layer;

            // A layer is refused when lV7l relates its nested objects, gathered with true, to this
            // list.
            if (layer != null && mVap.lV7l<FI6j>(layer.GetNestedObjects(true), this))
                return false;

            Quaratia.DocumentModel.Objects.Layer parent = obj.yI8y();

            if (parent == null)
                return true;

            // Only layers can be ancestors, so skip the walk when the list holds none.
            if (!mVap.yV7Q<Quaratia.DocumentModel.Objects.Layer>(mVap.qVk1<Quaratia.DocumentModel.Objects.Layer>(this)))
                return true;

            // Climbs the yI8y chain to null; any ancestor Yyxq reports means the new object would
            // sit under a listed one.
            while (parent != null)
            {
                if (Yyxq(parent))
                    return false;
                parent = parent.yI8y();
            }

            return true;
        }

        public override void Add(FI6j obj)
        {
            if (TryAdd(obj))
                return;

            // A refusal is silently dropped when the new object's wI8j, or the first item's, is
            // null; only otherwise does Add throw.
            if (obj.wI8j() == null)
                return;

            if (Count > 0 && this[0].wI8j() == null)
                return;

            // With two items the text reads "cannot add, parent must already be added count: 2 --
            // ", then each item's type and wI8j value, then the new object's.
            string message = "cannot add, parent must already be added";
            message = message + " count: " + Count.ToString() + " -- ";

            foreach (FI6j item in this)
            {
                if (item == null)
                {
                    message += "null -- ";
                    continue;
                }

                message = message + item.ActualTypeName + ": " + (item.wI8j()?.ToString() ?? "null") + " -- ";
            }

            message = message + obj.ActualTypeName + ": " + obj.wI8j()?.ToString() + " -- ";

            throw new Exception(message);
        }

        public bool TryAdd(FI6j obj)
        {
            if (IsReadOnly)
                throw new NotSupportedException("chTree is readonly, already built");

            // An object Yyxq already reports counts as success without being added a second time.
            if (Yyxq(obj))
                return true;

            if (!CanAdd(obj))
                return false;

            base.Add(obj);
            return true;
        }

        #region Events
        private void OnCleared(QuaratiaRP.Shapes.TooltipEventArgs<FI6j> args)
        {
            if (clearedHandlers == null) return;

            clearedHandlers.Raise(this, args);
        }
        #endregion events

        public override void Clear()
        {
            if (IsReadOnly)
                throw new NotSupportedException("chTree is readonly, already built");

            // Taken before base.Clear so the Cleared handlers receive the items that were removed.
            var removed = mVap.lVD1<FI6j>(this);

            base.Clear();
            OnCleared(new QuaratiaRP.Shapes.TooltipEventArgs<FI6j>(removed));

        }

        /// <summary>
        /// Checks whether the object is in the list.
        /// If includeAncestors is true, also checks the parent of the object, the parent of the parent, and so on.
        /// </summary>
        public bool ContainsSelfOrAncestor(FI6j obj, bool includeAncestors = false, bool resolve = false)
        {
            // Resolution applies only to the starting object; the recursive call passes false.
            if (resolve)
                obj = obj.QI8H();

            if (Yyxq(obj))
                return true;

            if (!includeAncestors)
                return false;

            // The climb ends when wI8j yields null or something that is not an FI6j.
            if (!(obj.wI8j() is FI6j parent))
                return false;

            return ContainsSelfOrAncestor(parent, true, false);
        }
    }
}
