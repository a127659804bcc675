/*
 * Adds drag-start detection to a kwG element. An unhandled GFvf records the event location in
 * DPoint, sets DragSet and reports the element to Host.eYTU. A later PFvW with the left button and
 * hrVA.snXx from DPoint above 8, or any zFvX call, tries to start a drag. The drag starts only
 * when sYUp, DragSet and yYLP all pass and DFdI returns data. DragSet is then cleared, so one
 * armed point yields at most one drag. bFrM passes DPoint and the current location to JFvA while
 * DragSet holds.
 */
using Quaratia.Platform;
using b5T;
using DfF;
using WeakEvents;
using irxv;
using K7T;
using l50;
using lrVk;
using P57;
using System;
using System.Collections.Generic;
using System.Linq;
using Qw3;

namespace Ywq
{
    public partial class Gwu : kwG
    {
        protected srxh DPoint;
        protected bool DragSet;
        /// <summary>
        /// Created on the first AddDragStartEvent; removing and raising return early while it is
        /// still null.
        /// </summary>
        private WeakEvent<H55> dragStartHandlers;

        public Gwu()
        {
            DPoint = srxh.BcjK;
        }

        public void AddDragStartEvent(EventHandler<H55> handler)
        {
            if (null == dragStartHandlers) dragStartHandlers = new WeakEvent<H55>();
            dragStartHandlers.Add(handler, true);
        }

        public void RemoveDragStartEvent(EventHandler<H55> handler)
        {
            if (null == dragStartHandlers) return;
            dragStartHandlers.Remove(handler);
        }

        protected virtual void OnDragStart(H55 e)
        {
            if (null == dragStartHandlers) return;
            dragStartHandlers.Raise(this, e);
        }

        public void ManualDrag()
        {
            JFvA(new H55(srxh.BcjK, srxh.BcjK, AxMouseButtons.Left));
        }

        public override void zFvX(EventArgs e)
        {
            TryStartDrag();
            base.zFvX(e);
        }

        public override void PFvW(C7v e)
        {
            // The non-short-circuit | runs TryStartDrag even when the event is already handled. A
            // handled flag that is already set stays set.
            if (i5Q.Left(e.CqSd()) && hrVA.snXx(e.Location, DPoint) > 8) e.fqSw(e.BqSW() | TryStartDrag());
            base.PFvW(e);
        }

        private bool TryStartDrag()
        {
            if (!sYUp()) return false;
            if (!DragSet) return false;
            if (!yYLP()) return false;
            p5v data = DFdI();
            // The base DFdI returns null, so no drag starts unless a subclass overrides it to
            // supply data.
            if (data == null) return false;
            // Cleared before DFVs, so further calls return false until SetDragPoint arms the
            // element again.
            DragSet = false;
            uYfu.DFVs(data, AxDragDropEffects.Copy | AxDragDropEffects.Move);
            return true;
        }

        protected virtual p5v DFdI()
        {
            return null;
        }

        public override void GFvf(C7v e)
        {
            if (!e.BqSW()) SetDragPoint(e.Location);
            base.GFvf(e);
        }

        public override void QFdL(C7v e)
        {
            if (e.BqSW()) DragSet = false;
            base.QFdL(e);
        }

        public override void bFrM(C7v e)
        {
            if (DragSet && FYQh())
            {
                H55 args = new H55(DPoint, e.Location, e.CqSd());
                JFvA(args);
                if (args.rqFE()) e.fqSw(true);
            }
            base.bFrM(e);
        }

        private void SetDragPoint(srxh point)
        {
            if (Host == null)
            {
                // The message includes LYQl(), both stored values and the incoming point, and the
                // state is left unchanged.
                throw new NullReferenceException(string.Format(string.Concat("{0}", System.Environment.NewLine, "DragSet: {1} DragPoint: {2} CurrentPoint: {3}", System.Environment.NewLine, System.Environment.NewLine)
                    , LYQl()
                    , DragSet
                    , DPoint
                    , point));
            }
            DragSet = true;
            DPoint = point;
            Host.eYTU(this);
        }

        internal void ResetDrag()
        {
            DragSet = false;
            DPoint = srxh.BcjK;
        }
    }
}
