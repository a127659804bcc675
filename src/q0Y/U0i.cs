namespace q0Y
{
    /// <summary>
    /// Type tests on the editor's current tool (build B's twin of the readable
    /// jSk.DiagramModeExtMethods); each returns false for null or for any other type.
    /// </summary>
    public static class U0i
    {
        public static bool Select(object mode)
        {
            return mode is c0L.n0t;
        }

        public static bool vOF3(object mode)
        {
            return mode is OBy.P0z;
        }

        public static bool Connector(object mode)
        {
            return mode is o0H.D0U;
        }

        public static bool KOFR(object mode)
        {
            return mode is M0m.A0p;
        }

        public static bool Rectangle(object mode)
        {
            Q0K.K0N shapeMode = mode as Q0K.K0N;
            if (shapeMode == null)
            {
                return false;
            }
            return shapeMode.BOez();
        }

        public static bool Oval(object mode)
        {
            Q0K.K0N shapeMode = mode as Q0K.K0N;
            if (shapeMode == null)
            {
                return false;
            }
            return shapeMode.YO1r();
        }

        /// <summary>
        /// True for the widget insert tool (C0n.i0x, the tool mOFy asks for its key). Build C's
        /// twin, jSk.DiagramModeExtMethods.Shape, asks the state's aCUm, which only the insert
        /// state ySu.zSq (i0x's twin) answers true.
        /// </summary>
        public static bool Shape(object mode)
        {
            return mode is C0n.i0x;
        }

        public static bool Paragraph(object mode)
        {
            return mode is P0g.p0S;
        }

        public static bool Line(object mode)
        {
            return mode is A0k.o0A;
        }

        /// <summary>
        /// True only for a pen tool whose path is not closed, that is, one still drawing.
        /// </summary>
        public static bool aOFi(object mode)
        {
            M0m.A0p penMode = mode as M0m.A0p;
            if (penMode != null)
            {
                return !penMode.HORQ();
            }
            return false;
        }

        public static bool VOFl(object mode)
        {
            return mode is e0J.u0o;
        }

        public static bool KOFS(object mode)
        {
            return mode is eQJ.CQo;
        }

        public static bool EditConnectorPoints(object mode)
        {
            return mode is N0D.Q0I;
        }

        /// <summary>
        /// True for the pen tool, the KOFS tool and connector point editing.
        /// </summary>
        public static bool WOF5(object mode)
        {
            if (KOFR(mode) || KOFS(mode))
            {
                return true;
            }
            return EditConnectorPoints(mode);
        }

        public static bool mOFy(object mode, object key)
        {
            C0n.i0x insertMode = mode as C0n.i0x;
            if (insertMode == null)
            {
                return false;
            }
            return insertMode.kO1K() == (string)key;
        }
    }
}
