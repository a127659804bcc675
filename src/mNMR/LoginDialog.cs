/*
 * A login dialog control. Its constructor sets a translated title, stores an optional context and
 * chooses a size range from the expanded flag. The remaining members are plain accessors for busy,
 * remember, user name, compact, success, error and closing state, which other code reads and
 * writes. The control refuses view resets.
 */
using System;
using AIVB;
using hr2a;
using TNOc;
using Size2D = global::Geometry.Size2D;

namespace mNMR
{
    public class LoginDialog : DialogControl
    {
        private bool busy;
        private bool remember;
        private string userName;
        private Ar2l context;
        private bool compact;
        private bool success;
        private Exception error;
        private bool closing;

        /// <summary>
        /// Both arguments are optional, so `new LoginDialog()` gives a null context and the
        /// 100-high size range.
        /// </summary>
        public LoginDialog(Ar2l context = null, bool expanded = false)
        {
            this.Title = sIVi.UIVh("Login");
            this.SetContext(context);
            this.ApplySize(expanded);
        }

        /// <summary>
        /// The minimum and maximum heights are equal, which pins the height at 100, or at 190 when
        /// expanded. The width can range from 150, or 300 when expanded, up to 1000.
        /// </summary>
        public void ApplySize(bool expanded)
        {
            if (!expanded)
            {
                this.MinimumSize = new Size2D(150d, 100d);
                this.MaximumSize = new Size2D(1000d, 100d);
            }
            else
            {
                this.MinimumSize = new Size2D(300d, 190d);
                this.MaximumSize = new Size2D(1000d, 190d);
            }
        }

        public bool IsBusy()
        {
            return this.busy;
        }

        public void SetBusy(bool value)
        {
            this.busy = value;
        }

        public bool IsRemember()
        {
            return this.remember;
        }

        public void SetRemember(bool value)
        {
            this.remember = value;
        }

        public string GetUserName()
        {
            return this.userName;
        }

        public void SetUserName(string value)
        {
            this.userName = value;
        }

        public Ar2l GetContext()
        {
            return this.context;
        }

        public void SetContext(Ar2l value)
        {
            this.context = value;
        }

        public bool IsCompact()
        {
            return this.compact;
        }

        public void SetCompact(bool value)
        {
            this.compact = value;
        }

        public bool Success
        {
            get
            {
                return this.success;
            }
            set
            {
                this.success = value;
            }
        }

        public Exception Error
        {
            get
            {
                return this.error;
            }
            set
            {
                this.error = value;
            }
        }

        public bool IsClosing()
        {
            return this.closing;
        }

        public void SetClosing(bool value)
        {
            this.closing = value;
        }

        /// <summary>
        /// The getter always returns false and the setter discards the value, so view resets can't
        /// be enabled on this dialog.
        /// </summary>
        public override bool AllowViewReset
        {
            get => false;
            set { }
        }
    }
}
