using System;
using Quaratia.Platform;

namespace QvZ
{
    /// <summary>
    /// Mouse event data of build C; the location and the handled flag can change, everything else
    /// is fixed at construction. Build B's twin is K7T.C7v.
    /// </summary>
    public class Sv4 : EventArgs
    {
        private readonly AxMouseButtons buttons;
        private readonly long clicks;
        private global::Geometry.Vector2D location;
        private readonly int y;
        private readonly int x;
        private readonly double delta;
        private readonly double rawDelta;
        private readonly bool isDrag;
        private bool handled;

        /// <summary>
        /// The mouse messages pass 2 clicks for a double click, 1 for a press and 0 or 1 for a
        /// move; x and y are the wheel amounts, and a gesture passes its scale as rawDelta.
        /// </summary>
        public Sv4(AxMouseButtons buttons, long clicks, global::Geometry.Vector2D location, double x, double y, double delta, double rawDelta = 0.0, bool isDrag = false)
        {
            this.buttons = buttons;
            this.clicks = clicks;
            Location = location;
            // Rounds away from zero so any fractional movement counts as at least one unit: 0.2
            // becomes 1 and -0.2 becomes -1, while 0 stays 0.
            this.y = y > 0 ? (int)Math.Ceiling(y) : (int)Math.Floor(y);
            this.x = x > 0 ? (int)Math.Ceiling(x) : (int)Math.Floor(x);
            this.delta = delta;
            this.rawDelta = rawDelta;
            this.isDrag = isDrag;
        }

        /// <summary>
        /// A copy of the event at another location; the handled flag starts cleared.
        /// </summary>
        public Sv4(Sv4 source, global::Geometry.Vector2D location)
            : this(source.buttons, source.clicks, location, source.x, source.y, source.delta, source.rawDelta, source.isDrag)
        {
        }

        /// <summary>The mouse buttons.</summary>
        public AxMouseButtons HvP5() => buttons;

        /// <summary>The click count.</summary>
        public long NvPc() => clicks;

        public global::Geometry.Vector2D Location
        {
            get => location;
            set => location = value;
        }

        /// <summary>The vertical wheel amount.</summary>
        public int IvPU() => y;

        /// <summary>The horizontal wheel amount.</summary>
        public int fvP6() => x;

        /// <summary>
        /// The delta the event was made with (build B's C7v.CqSo); the message factories pass the
        /// message time, which the double-click and zoom-key timing compare.
        /// </summary>
        public double nvPA() => delta;

        /// <summary>The raw delta as the platform reports it (a gesture's scale).</summary>
        public double vvPL() => rawDelta;

        /// <summary>Whether this is a drag (for a gesture: whether the wheel scrolls by lines).</summary>
        public bool fvkw() => isDrag;

        /// <summary>Whether a handler claimed the event.</summary>
        public bool Mvkh() => handled;

        public void evkM(bool value) => handled = value;

        /// <summary>
        /// Moves the event to the offset location until the result is disposed. Handled is reset
        /// inside the scope, so afterwards it shows whether code inside claimed the event; on
        /// dispose it is ORed with its earlier value, so disposing never clears it.
        /// </summary>
        public IDisposable QvP2(global::Geometry.Vector2D offsetPoint)
        {
            global::Geometry.Vector2D oldLocation = Location;
            bool oldHandled = Mvkh();
            Location = offsetPoint;
            evkM(false);
            return new Restore(() =>
            {
                Location = oldLocation;
                evkM(Mvkh() | oldHandled);
            });
        }

        /// <summary>Scales the location until the result is disposed.</summary>
        public IDisposable bvPf(double scale) => QvP2(Location * scale);

        /// <summary>Runs the action once, on the first Dispose.</summary>
        private sealed class Restore : IDisposable
        {
            private Action action;

            public Restore(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                Action run = action;
                action = null;
                run?.Invoke();
            }
        }
    }
}
