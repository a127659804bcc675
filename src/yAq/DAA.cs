/*
 * Shows a list of items as controls in a stack and lets the user reorder them by dragging.
 * Assigning a list through v7F builds one control per item with dCMk and records control-to-item
 * pairs in e7f. A press picks the dragged control and moves repaint a drop line. The release moves
 * the control and its item to the same new index in both the stack and the list. Drag handling
 * acts only while SsBM() exceeds 1.
 */
namespace yAq
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public abstract class DAA<TControl, TItem> : Tto.JnPProvider
      where TControl : GnV.JnP
    {
        private readonly HOe.OOS<TControl> itemStack;
        protected readonly Dictionary<TControl, TItem> e7f;
        private readonly double minimumHeight;
        /// <summary>
        /// Holds the caller's list by reference, so drag moves reorder the caller's list as well;
        /// it is null after P7C.
        /// </summary>
        private List<TItem> items;
        private TControl draggedControl;
        private global::Geometry.Vector2D mouseLocation;

        /// <summary>
        /// True while an entry is being dragged: from the mouse-down over a control until the
        /// mouse-up.
        /// </summary>
        private bool csDK => draggedControl != null;

        protected abstract TControl dCMk(TItem item);

        [SpecialName]
        public List<TItem> T7H()
        {
            return items;
        }

        [SpecialName]
        public void v7F(List<TItem> value)
        {
            // Old controls are cleared first so that e7f holds only the new pairs; Dictionary.Add
            // throws if dCMk returns the same control twice.
            P7C();
            items = value;
            foreach (TItem item in items)
            {
                TControl control = dCMk(item);
                itemStack.DsWX(control);
                e7f.Add(control, item);
            }
        }

        public void P7C()
        {
            items = null;
            e7f.Clear();
            foreach (TControl control in itemStack.Items)
            {
                // iCMz runs for each control before the stack is emptied, so subclasses see every
                // control while it is still in the stack.
                iCMz(control);
            }

            itemStack.ClearControls();
        }

        protected virtual void iCMz(TControl control)
        {
        }

        public override void lCMn(QvZ.Sv4 mouseEvent)
        {
            draggedControl = itemStack.vsBz();
            base.lCMn(mouseEvent);
        }

        public override void qC2J(QvZ.Sv4 mouseEvent)
        {
            if (csDK && itemStack.SsBM() > 1)
            {
                MoveDraggedControl(mouseEvent);
                Invalidate(true, false);
            }

            // The drag ends on every release, even when nothing was moved.
            draggedControl = default(TControl);
            base.qC2J(mouseEvent);
        }

        private void MoveDraggedControl(QvZ.Sv4 mouseEvent)
        {
            global::Geometry.Vector2D location = mouseEvent.Location;
            int dropIndex = GetDropIndex(location);
            // Removes and then inserts, so items and itemStack keep the same order; a drop on the
            // current index leaves both untouched.
            if (itemStack.usBy(draggedControl) != dropIndex)
            {
                RemoveControl(draggedControl);
                InsertControl(dropIndex, draggedControl);
                itemStack.XsJw(draggedControl);
            }
        }

        public override void QCMc(QvZ.Sv4 mouseEvent)
        {
            mouseLocation = mouseEvent.Location;
            if (csDK && itemStack.SsBM() > 1)
            {
                Invalidate(false, false);
            }

            base.QCMc(mouseEvent);
        }

        private global::Quaratia.ObjectListboxItem<TControl> FindControlAt(global::Geometry.Vector2D location)
        {
            IEnumerable<GnV.JnP> children = itemStack.rs7e();
            global::Quaratia.ObjectListboxItem<TControl> result = (object)Wgh.zgc.dTqq<GnV.JnP>(children, control => control.RsoB()) as global::Quaratia.ObjectListboxItem<TControl>;
            // When RsoB matches no child, the result falls back to RTqu over the stack if the
            // point lies above the stack's top, and to cTq1 otherwise.
            if (result == null)
            {
                if (!(location.Y < itemStack.Top))
                {
                    return Wgh.zgc.cTq1<global::Quaratia.ObjectListboxItem<TControl>>(itemStack);
                }

                result = Wgh.zgc.RTqu<global::Quaratia.ObjectListboxItem<TControl>>(itemStack);
            }

            return result;
        }

        private int GetDropIndex(global::Geometry.Vector2D location)
        {
            int currentIndex = itemStack.usBy(draggedControl);
            global::Quaratia.ObjectListboxItem<TControl> target = FindControlAt(location);
            int targetIndex = Wgh.zgc.GT4Z<global::Quaratia.ObjectListboxItem<TControl>>(itemStack, target);

            // Indices are read before the dragged control is removed. For a target above it, the
            // lower half means after the target: dragged at 3 onto target 1 gives 1 for the upper
            // half and 2 for the lower.
            if (targetIndex < currentIndex)
            {
                return IsBelowCenter(target, location) ? targetIndex + 1 : targetIndex;
            }

            if (targetIndex <= currentIndex)
            {
                return currentIndex;
            }

            // For a target below it, removing the dragged control shifts later entries up by one,
            // hence the -1. Dragged at 1 onto target 4 gives 3 (before the target) for the upper
            // half and 4 (after it) for the lower.
            return IsBelowCenter(target, location) ? targetIndex : targetIndex - 1;
        }

        private bool IsBelowCenter(GnV.JnP control, global::Geometry.Vector2D location)
        {
            global::Geometry.Vector2D center = control.Bounds.Center;
            // The child's center is relative to the stack, so the stack's Y is added before
            // comparing with the mouse. For example, center 20 in a stack at 50 gives 70, and a
            // mouse at 75 counts as below.
            double centerY = center.Y + itemStack.Bounds.Y;
            return location.Y > centerY;
        }

        private void RemoveControl(TControl control)
        {
            TItem item = e7f[control];
            items.Remove(item);
            itemStack.tsWL(control);
        }

        private void InsertControl(int index, TControl control)
        {
            TItem item = e7f[control];
            items.Insert(index, item);
            itemStack.qsWY(index, control);
        }

        private void OnStackResized(object sender, EventArgs e)
        {
            // Height follows the stack plus its top and bottom margins but never drops below
            // minimumHeight; e.g. 120 + 5 + 5 = 130 against a minimum of 80 gives 130.
            double height = Math.Max(itemStack.Height + itemStack.Margin.Top + itemStack.Margin.Bottom, minimumHeight);
            MinimumHeight = height;
            Height = height;
        }

        public override void OnPaint(rvy.pvb paintEvent)
        {
            base.OnPaint(paintEvent);
            Ix7j.jx7C graphics = paintEvent.uvkq();
            graphics.JCyH(new global::Strokes.StrokePen(nxAg.NxAU.vm72(4288124823u)), ClientRectangle);
            global::Quaratia.ObjectListboxItem<TControl> target = FindControlAt(mouseLocation);
            if (!csDK || itemStack.SsBM() <= 1)
            {
                return;
            }

            gxqi.Qxqy bounds = target.ClientRectangle;
            global::Geometry.Vector2D lineStart;
            global::Geometry.Vector2D lineEnd;
            // Uses the same target lookup and half test as GetDropIndex, so the line marks the
            // side a release there would drop on. The bounds come from ClientRectangle, so both
            // points are shifted by target.Location.
            if (IsBelowCenter(target, mouseLocation))
            {
                lineStart = bounds.LChf();
                lineEnd = bounds.QChL();
            }
            else
            {
                lineStart = bounds.wChI();
                lineEnd = bounds.dCh9();
            }

            graphics.oCyy(new global::Strokes.StrokePen(norratra.HtN.avcn().PrimaryUiAccentColor, 2.0), lineStart + target.Location, lineEnd + target.Location);
        }
    }
}
