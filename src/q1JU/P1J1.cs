using System;
using Quaratia.Platform;

namespace q1JU
{
    /// <summary>
    /// Mouse event data of build A; the location and the handled flag can change, everything else
    /// is fixed at construction. Build C's twin is QvZ.Sv4.
    /// </summary>
    public class P1J1 : EventArgs
    {
        private readonly AxMouseButtons buttons;
        private readonly long clicks;
        private global::Quaratia.Geometry.Vector2D location;
        private readonly int y;
        private readonly int x;
        private readonly double time;
        private readonly double rawDelta;
        private readonly bool isDrag;
        private bool handled;

        /// <summary>
        /// The mouse messages pass 2 clicks for a double click, 1 for a press and 0 or 1 for a
        /// move, and the message time in milliseconds; x and y are the wheel amounts, and a
        /// gesture passes its scale as rawDelta.
        /// </summary>
        public P1J1(AxMouseButtons buttons, long clicks, global::Quaratia.Geometry.Vector2D location, double x, double y, double time, double rawDelta = 0.0, bool isDrag = false)
        {
            dLvA.DLvO.MTTr();
            this.buttons = buttons;
            this.clicks = clicks;
            Location = location;
            // Rounds away from zero so any fractional movement counts as at least one unit: 0.2
            // becomes 1 and -0.2 becomes -1, while 0 stays 0.
            this.y = y > 0 ? (int)Math.Ceiling(y) : (int)Math.Floor(y);
            this.x = x > 0 ? (int)Math.Ceiling(x) : (int)Math.Floor(x);
            this.time = time;
            this.rawDelta = rawDelta;
            this.isDrag = isDrag;
        }

        /// <summary>
        /// A copy of the event at another location; the handled flag starts cleared.
        /// </summary>
        public P1J1(P1J1 source, global::Quaratia.Geometry.Vector2D location)
            : this(source.buttons, source.clicks, location, source.x, source.y, source.time, source.rawDelta, source.isDrag)
        {
        }

        /// <summary>The mouse buttons.</summary>
        public AxMouseButtons J1JM()
        {
            return buttons;
        }

        /// <summary>The time of the message in milliseconds, to tell double clicks and wheel runs apart.</summary>
        public double T1JY()
        {
            return time;
        }

        public global::Quaratia.Geometry.Vector2D Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>The vertical wheel amount.</summary>
        public int y1JH()
        {
            return y;
        }

        /// <summary>The horizontal wheel amount.</summary>
        public int d1Jj()
        {
            return x;
        }

        /// <summary>The wheel amounts as a point (x, y).</summary>
        public global::Quaratia.Geometry.Vector2D Q1Ji()
        {
            return new global::Quaratia.Geometry.Vector2D(d1Jj(), y1JH());
        }

        /// <summary>The raw delta as the platform reports it (a gesture's scale).</summary>
        public double o1JG()
        {
            return rawDelta;
        }

        /// <summary>Whether this is a drag (for a gesture: whether it is still pressed).</summary>
        public bool l1Jw()
        {
            return isDrag;
        }

        /// <summary>Whether a handler claimed the event.</summary>
        public bool V1Jd()
        {
            return handled;
        }

        public void b1Jm(bool value)
        {
            handled = value;
        }

        /// <summary>
        /// Moves the event to the offset location until the result is disposed. Handled is reset
        /// inside the scope, so afterwards it shows whether code inside claimed the event; on
        /// dispose it is ORed with its earlier value, so disposing never clears it.
        /// </summary>
        public IDisposable F1JO(global::Quaratia.Geometry.Vector2D offsetPoint)
        {
            global::Quaratia.Geometry.Vector2D oldLocation = Location;
            bool oldHandled = V1Jd();
            Location = offsetPoint;
            b1Jm(false);
            return new Restore(() =>
            {
                Location = oldLocation;
                b1Jm(V1Jd() | oldHandled);
            });
        }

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
