/*
 * Records where a press starts and turns later pointer events into either a c14w notification or a
 * drag-and-drop operation. DL04 records the location and registers with Host unless its event
 * already reports V1Jd(). While the press is tracked, zLWM sends GL0S the start and current
 * locations. TL0C tries to start DoDragDrop once the pointer is more than 8 units from the press
 * point, and iL06 tries it with no distance check. Starting a drag clears the press flag, so each
 * press starts at most one drag.
 */
#region

using System;
using Quaratia.Platform;
using b14t;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using G1Ch;
using lIy9;
using q1JU;
using XOFN;
using dAPE = global::Quaratia.Geometry.Vector2D;

#endregion

namespace YOL6
{
    public partial class TOLR : YOFg
    {
        /// <summary>
        /// Created on the first subscription; removing and raising both allow it to still be null.
        /// </summary>
        private WeakEvent<c14w> _dragStartedHandlers;

        public event EventHandler<c14w> DragStarted
        {
            add
            {
                if (_dragStartedHandlers == null) _dragStartedHandlers = new WeakEvent<c14w>();
                _dragStartedHandlers.Add(value, true);
            }

            remove
            {
                var v = _dragStartedHandlers;
                v?.Remove(value);
            }
        }

        protected virtual void OnDragStarted(c14w e)
        {
            var v = _dragStartedHandlers;
            v?.Raise(this, e);
        }

        public void ResetPopupParentDelta()
        {
            // Both locations are zero and the button is Left.
            GL0S(new c14w(dAPE.Zero, dAPE.Zero, AxMouseButtons.Left));
        }

        public override void iL06(EventArgs e)
        {
            TryChangePopupParentMouseOver();

            base.iL06(e);
        }

        public override void TL0C(P1J1 e)
        {
            // The result is ORed into the current V1Jd() value, so a value that is already true
            // stays true.
            if (l1RN.Left(e.J1JM()) && eAZd.PAZt.CASy(e.Location, _mouseDownLocation) > 8)
                e.b1Jm(e.V1Jd() | TryChangePopupParentMouseOver());

            base.TL0C(e);
        }

        private bool TryChangePopupParentMouseOver()
        {
            // Fails unless the press is still tracked and both jOsr() and CO95() hold.
            if (!jOsr() || !_isMouseDown || !CO95()) return false;

            var data = GetDataObject();
            if (data == null) return false;

            // Cleared before DoDragDrop, so any later call for this press returns false.
            _isMouseDown = false;
            sObE.DoDragDrop(data, AxDragDropEffects.Copy | AxDragDropEffects.Move);

            return true;
        }

        /// <summary>
        /// With this null default, no drag starts unless a subclass returns data.
        /// </summary>
        protected virtual m1Cm GetDataObject() => null;

        public override void DL04(P1J1 e)
        {
            if (!e.V1Jd()) BeginMouseDown(e.Location);

            base.DL04(e);
        }

        public override void gLX1(P1J1 e)
        {
            if (e.V1Jd()) _isMouseDown = false;

            base.gLX1(e);
        }

        public override void zLWM(P1J1 e)
        {
            if (_isMouseDown && YOs7())
            {
                var v2 = new c14w(_mouseDownLocation, e.Location, e.J1JM());

                GL0S(v2);

                // A c14w marked by C14v() also marks the pointer event through b1Jm(true).
                if (v2.C14v())
                {
                    e.b1Jm(true);
                }
            }

            base.zLWM(e);
        }

        private void BeginMouseDown(dAPE location)
        {
            // Tracking needs Host for registration, so the exception reports the current state and
            // the new location.
            if (Host == null)
                throw new NullReferenceException(string.Format(
                    lLQ0.ELQe.ULf1(405314) + Environment.NewLine + lLQ0.ELQe.ULf1(405446) + Environment.NewLine + Environment.NewLine,
                    OOsw(), _isMouseDown, _mouseDownLocation, location));

            _isMouseDown = true;
            _mouseDownLocation = location;
            Host.RegisterDismissable(this);
        }

        public TOLR()
        {
            dLvA.DLvO.MTTr();

            _mouseDownLocation = dAPE.Zero;
        }

        /// <summary>
        /// Restores the state that the constructor sets.
        /// </summary>
        internal void ResetMouseDown()
        {
            _isMouseDown = false;
            _mouseDownLocation = dAPE.Zero;
        }

        protected dAPE _mouseDownLocation;

        protected bool _isMouseDown;
    }
}
