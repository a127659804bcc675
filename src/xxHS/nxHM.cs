namespace xxHS
{
    /// <summary>
    /// Stored object holding a formatted text: DalvoBex.LxHj saves an attributed string through
    /// it into a stream and reads older data back from one. Only the constructor that takes the
    /// text sets it; built from an id, the text stays null. Build B's twin is xrNm.XrNp.
    /// </summary>
    public class nxHM : pxsC.gxsT
    {
        private Y2a.I2u attributedString;

        public nxHM(gzw.qzn owner, Y2a.I2u text) : base(owner)
        {
            VxDz.txDm.oWct5B();
            AttributedString = text;
        }

        public nxHM(gzw.qzn owner, System.Guid id) : base(owner, id)
        {
            VxDz.txDm.oWct5B();
        }

        // Build C hides this name; the decoder id is not known, so the class name stands in.
        public override string TypeName => nameof(nxHM);

        internal Y2a.I2u AttributedString
        {
            get
            {
                return attributedString;
            }

            private set
            {
                attributedString = value;
            }
        }
    }
}
