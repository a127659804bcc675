namespace vxCe
{
    /// <summary>
    /// Holds a description, an on/off flag and an extra text, read and written through plain
    /// accessor methods.
    /// </summary>
    public class XxCK : kxCb.lxCR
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

        /// <summary>
        /// Shows the folder dialog through the platform services, which write the chosen folder
        /// back (as the save and open dialogs JxCi.txCy and DxCS.ixCM do).
        /// </summary>
        public Quaratia.Platform.AxDialogResult gWXf()
        {
            return AppRuntime.AppHost.Services.VCtd(this);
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
