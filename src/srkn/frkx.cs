using Quaratia.Platform.Controls;

namespace srkn
{
    /// <summary>
    /// Cursor kinds the editor can show (build C: bxT8.rxTa, build A: BMwZ.mMwX). Each kind is one
    /// shared instance, so callers may compare them by reference. The platform turns a kind into
    /// a cursor by its type (Vc9f); the split, add, remove and custom kinds are looked up by their
    /// resource name (ic9Z), which this build keeps among its encoded strings under ids not known
    /// here, so those kinds carry no name yet.
    /// </summary>
    public class frkx
    {
        private static readonly frkx defaultCursor = new frkx(AxCursorType.Default);
        private static readonly frkx arrowCursor = new frkx(AxCursorType.Arrow);
        private static readonly frkx waitCursor = new frkx(AxCursorType.WaitCursor);
        private static readonly frkx iBeamCursor = new frkx(AxCursorType.IBeam);
        private static readonly frkx handCursor = new frkx(AxCursorType.Hand);
        private static readonly frkx sizeNwseCursor = new frkx(AxCursorType.SizeNWSE);
        private static readonly frkx sizeNsCursor = new frkx(AxCursorType.SizeNS);
        private static readonly frkx sizeNeswCursor = new frkx(AxCursorType.SizeNESW);
        private static readonly frkx sizeWeCursor = new frkx(AxCursorType.SizeWE);
        private static readonly frkx sizeAllCursor = new frkx(AxCursorType.SizeAll);
        private static readonly frkx hSplitCursor = new frkx(AxCursorType.HSplit);
        private static readonly frkx vSplitCursor = new frkx(AxCursorType.VSplit);
        private static readonly frkx addCursor = new frkx(AxCursorType.Add);
        private static readonly frkx removeCursor = new frkx(AxCursorType.Remove);
        private static readonly frkx lockCursor = new frkx(AxCursorType.Custom);
        private static readonly frkx firstCustomCursor = new frkx(AxCursorType.Custom);
        private static readonly frkx secondCustomCursor = new frkx(AxCursorType.Custom);
        private static readonly frkx rotateCursor = new frkx(AxCursorType.Custom);

        private readonly AxCursorType cursorType;
        private readonly string resourceName;

        public static frkx Default => defaultCursor;

        public static frkx ac9G() => arrowCursor;

        public static frkx Ac9q() => waitCursor;

        public static frkx Jc9n() => iBeamCursor;

        public static frkx Oc9I() => handCursor;

        public static frkx Pc9e() => sizeNwseCursor;

        public static frkx hc9u() => sizeNsCursor;

        public static frkx Mc9R() => sizeNeswCursor;

        public static frkx jc93() => sizeWeCursor;

        public static frkx Sc9S() => sizeAllCursor;

        /// <summary>Dragging along the vertical axis.</summary>
        public static frkx Pc9y() => hSplitCursor;

        /// <summary>Dragging along the horizontal axis.</summary>
        public static frkx dc94() => vSplitCursor;

        public static frkx Add => addCursor;

        public static frkx Remove => removeCursor;

        public static frkx Lock => lockCursor;

        public static frkx Rotate => rotateCursor;

        /// <summary>The grab cursor shown before the mouse goes down.</summary>
        public static frkx tc9m() => firstCustomCursor;

        /// <summary>The grab cursor shown while the mouse is down.</summary>
        public static frkx pc9Q() => secondCustomCursor;

        private frkx(AxCursorType type)
        {
            Lraj.eraw.uYtZJ6();
            cursorType = type;
        }

        public frkx(AxCursorType type, string name) : this(type)
        {
            resourceName = name;
        }

        public frkx(string name) : this(AxCursorType.Custom, name)
        {
        }

        public AxCursorType Vc9f() => cursorType;

        /// <summary>Null for kinds without a resource name.</summary>
        public string ic9Z() => resourceName;
    }
}
