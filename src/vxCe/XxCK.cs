namespace vxCe
{
    /// <summary>
    /// Holds a description, an on/off flag and an extra text, read and written through plain
    /// accessor methods.
    /// </summary>
    public partial class XxCK : kxCb.lxCR
    {
        private string description;

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        private bool flag;

        public bool xWAQ()
        {
            return this.flag;
        }

        public void rWAG(bool value)
        {
            this.flag = value;
        }

        private string extraText;

        public string gWAI()
        {
            return this.extraText;
        }

        public void BWAl(string value)
        {
            this.extraText = value;
        }

        internal static XxCK FIyn;

        public XxCK()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// True while the static FIyn has not been assigned.
        /// </summary>
        internal static bool EIyb()
        {
            return XxCK.FIyn == null;
        }

        internal static XxCK sIym()
        {
            return XxCK.FIyn;
        }
    }
}
