using UxuM = global::Quaratia.SizeD;


namespace eZu
{
    /// <summary>
    /// Build C's progress-dialog options (the shape of build A's mNMR.LoginDialog): the operation
    /// to run and how its progress window shows. The dialog service (np5.Epg) shows it in a
    /// progress form and starts the operation.
    /// </summary>
    public class PasswordLinkWindow : h49.O4E
    {
        private bool _customSetting;
        private bool _marquee;
        private bool _showCancel;
        private o8J.u8k _operation;

        /// <summary>
        /// Both arguments are optional; a null operation is stored as is. The height is fixed at
        /// 190 when expanded and at 100 otherwise, and only the width can grow, up to 1000.
        /// </summary>
        public PasswordLinkWindow(o8J.u8k operation = null, bool expanded = false)
        {
            Chjp(operation);
            if (expanded)
            {
                DialogSize = new UxuM(300, 190);
                MaxSize = new UxuM(1000, 190);
            }
            else
            {
                DialogSize = new UxuM(150, 100);
                MaxSize = new UxuM(1000, 100);
            }
            // Never resizable, so these sizes stay in force.
            AllowResize = false;
        }

        /// <summary>The operation the progress window runs.</summary>
        public o8J.u8k Chjr()
        {
            return _operation;
        }

        public void Chjp(o8J.u8k value)
        {
            _operation = value;
        }

        /// <summary>True for a progress bar that only shows activity (marquee).</summary>
        public bool PhjA()
        {
            return _marquee;
        }

        public void Jhjj(bool value)
        {
            _marquee = value;
        }

        /// <summary>Whether the progress form shows its cancel button.</summary>
        public bool phjN()
        {
            return _showCancel;
        }

        public void AhjS(bool value)
        {
            _showCancel = value;
        }

        public void Uhje(bool value)
        {
            _customSetting = value;
        }
    }
}
