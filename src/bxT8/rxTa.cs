/*
 * Supplies a fixed set of shared cursor objects: each is built once as a static readonly field and
 * handed out by a property or parameterless method that returns that same object on every call. A
 * cursor pairs an AxCursorType with an optional resource name. Standard kinds carry only a type,
 * some kinds add a resource name, and cursors made from a name alone get the Custom type. ToString
 * shows the resource name when there is one and the type otherwise, while a separate static slot,
 * ydzI, can be tested for null and read.
 */
using Quaratia.Platform.Controls;

namespace bxT8
{
    public partial class rxTa
    {
        /// <summary>
        /// These fields are set in source order when the type is first used; the resource names
        /// come from wxDc.FxDB.bJku lookups made at that moment.
        /// </summary>
        private static readonly rxTa defaultCursor = new rxTa(AxCursorType.Default);
        private static readonly rxTa arrowCursor = new rxTa(AxCursorType.Arrow);
        private static readonly rxTa crossCursor = new rxTa(AxCursorType.Cross);
        private static readonly rxTa waitCursor = new rxTa(AxCursorType.WaitCursor);
        private static readonly rxTa iBeamCursor = new rxTa(AxCursorType.IBeam);
        private static readonly rxTa handCursor = new rxTa(AxCursorType.Hand);
        private static readonly rxTa sizeNwseCursor = new rxTa(AxCursorType.SizeNWSE);
        private static readonly rxTa sizeNsCursor = new rxTa(AxCursorType.SizeNS);
        private static readonly rxTa sizeNeswCursor = new rxTa(AxCursorType.SizeNESW);
        private static readonly rxTa sizeWeCursor = new rxTa(AxCursorType.SizeWE);
        private static readonly rxTa sizeAllCursor = new rxTa(AxCursorType.SizeAll);
        private static readonly rxTa hSplitCursor = new rxTa(AxCursorType.HSplit, wxDc.FxDB.bJku(544836));
        private static readonly rxTa vSplitCursor = new rxTa(AxCursorType.VSplit, wxDc.FxDB.bJku(544916));
        private static readonly rxTa openHandCursor = new rxTa(AxCursorType.OpenHand);
        private static readonly rxTa addCursor = new rxTa(AxCursorType.Add, wxDc.FxDB.bJku(544996));
        private static readonly rxTa removeCursor = new rxTa(AxCursorType.Remove, wxDc.FxDB.bJku(545070));
        /// <summary>
        /// Built from a name only, so the single-string constructor gives these cursors the Custom
        /// type.
        /// </summary>
        private static readonly rxTa lockCursor = new rxTa(wxDc.FxDB.bJku(545150));
        private static readonly rxTa sliceCursor = new rxTa(wxDc.FxDB.bJku(545226));
        private static readonly rxTa firstCustomCursor = new rxTa(wxDc.FxDB.bJku(545304));
        private static readonly rxTa secondCustomCursor = new rxTa(wxDc.FxDB.bJku(545400));
        private static readonly rxTa rotateCursor = new rxTa(wxDc.FxDB.bJku(545496));
        private static readonly rxTa thirdCustomCursor = new rxTa(wxDc.FxDB.bJku(545576));

        private readonly AxCursorType cursorType;
        /// <summary>
        /// Stays null for cursors built with a type alone; HWb1 then returns null and ToString
        /// falls back to the type.
        /// </summary>
        private readonly string resourceName;

        /// <summary>
        /// Unlike the cursors above, this slot is neither readonly nor set in this class body; BdzA
        /// and FdzR only read it.
        /// </summary>
        internal static rxTa ydzI;

        public static rxTa Default
        {
            get { return defaultCursor; }
        }

        public static rxTa sWCc()
        {
            return arrowCursor;
        }

        public static rxTa cWCS()
        {
            return crossCursor;
        }

        public static rxTa lWCU()
        {
            return waitCursor;
        }

        public static rxTa FWC6()
        {
            return iBeamCursor;
        }

        public static rxTa OWCp()
        {
            return handCursor;
        }

        public static rxTa xWCA()
        {
            return sizeNwseCursor;
        }

        public static rxTa uWCL()
        {
            return sizeNsCursor;
        }

        public static rxTa DWbw()
        {
            return sizeNeswCursor;
        }

        public static rxTa mWbh()
        {
            return sizeWeCursor;
        }

        public static rxTa hWby()
        {
            return sizeAllCursor;
        }

        public static rxTa DWb0()
        {
            return hSplitCursor;
        }

        public static rxTa gWbs()
        {
            return vSplitCursor;
        }

        public static rxTa CWbW()
        {
            return openHandCursor;
        }

        public static rxTa Add
        {
            get { return addCursor; }
        }

        public static rxTa Remove
        {
            get { return removeCursor; }
        }

        public static rxTa Lock
        {
            get { return lockCursor; }
        }

        public static rxTa Slice
        {
            get { return sliceCursor; }
        }

        public static rxTa IWbO()
        {
            return firstCustomCursor;
        }

        public static rxTa aWbx()
        {
            return secondCustomCursor;
        }

        public static rxTa Rotate
        {
            get { return rotateCursor; }
        }

        public static rxTa gWbg()
        {
            return thirdCustomCursor;
        }

        /// <summary>
        /// Private, so a cursor without a resource name can only come from the static fields above.
        /// </summary>
        private rxTa(AxCursorType type)
        {
            VxDz.txDm.oWct5B();
            this.cursorType = type;
        }

        /// <summary>
        /// Runs the type-only constructor first, which sets cursorType, then stores the name
        /// unchecked; a null name leaves the cursor behaving like a type-only one.
        /// </summary>
        public rxTa(AxCursorType type, string name) : this(type)
        {
            VxDz.txDm.oWct5B();
            this.resourceName = name;
        }

        /// <summary>
        /// A cursor made from a resource alone: a custom cursor, drawn from the named resource.
        /// </summary>
        public rxTa(string name) : this(AxCursorType.Custom, name)
        {
        }

        public AxCursorType uWbk()
        {
            return this.cursorType;
        }

        public string HWb1()
        {
            return this.resourceName;
        }

        public override string ToString()
        {
            // Joins the runtime type name, a looked-up separator and the resource name, or the
            // enum name if it is null; the arrow cursor, for example, ends in "Arrow".
            var text = this.GetType().Name + wxDc.FxDB.bJku(36058) + (this.HWb1() ?? this.uWbk().ToString());
            return text;
        }

        internal static bool BdzA()
        {
            // Returns true while nothing has been stored in ydzI.
            return ydzI == null;
        }

        internal static rxTa FdzR()
        {
            return ydzI;
        }
    }
}
