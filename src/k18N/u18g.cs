using System;

namespace k18N
{
    /// <summary>
    /// Event data of a drag over, into, out of or dropped on a control: the dragged data, the
    /// pointer location (in the coordinates of the control being visited), the drop effect a
    /// handler chooses, and whether a handler has dealt with it. While the event travels down the
    /// control tree, the location is moved into each control's coordinates for the span of a
    /// using block.
    /// </summary>
    public class u18g : EventArgs
    {
        private Quaratia.Platform.AxDragDropEffects effect;

        private bool handled;

        public u18g()
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// The dragged data; null for events that carry none, such as leaving a control.
        /// </summary>
        public G1Ch.m1Cm Data { get; set; }

        public global::Quaratia.Geometry.Vector2D Location { get; set; }

        /// <summary>
        /// The drop effect chosen so far; None until a handler accepts the drag.
        /// </summary>
        public Quaratia.Platform.AxDragDropEffects F18q()
        {
            return effect;
        }

        public void P18L(Quaratia.Platform.AxDragDropEffects value)
        {
            effect = value;
        }

        /// <summary>
        /// Whether a handler has dealt with the event; once set, the remaining handlers up the
        /// tree are skipped.
        /// </summary>
        public bool C181()
        {
            return handled;
        }

        public void j18U(bool value)
        {
            handled = value;
        }

        /// <summary>
        /// Moves the location; disposing the result puts back the location held before the call,
        /// so nested moves must be disposed in reverse order.
        /// </summary>
        public IDisposable g18c(global::Quaratia.Geometry.Vector2D location)
        {
            RestoreLocation restore = new RestoreLocation(this, Location);
            Location = location;
            return restore;
        }

        private sealed class RestoreLocation : IDisposable
        {
            private readonly u18g owner;

            private readonly global::Quaratia.Geometry.Vector2D location;

            private bool disposed;

            public RestoreLocation(u18g owner, global::Quaratia.Geometry.Vector2D location)
            {
                this.owner = owner;
                this.location = location;
            }

            public void Dispose()
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;
                owner.Location = location;
            }
        }
    }
}
