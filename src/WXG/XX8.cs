using System;
using System.Drawing;
using System.Windows.Forms;
using static Quaratia.Win32Wrapper.User32;

namespace WXG
{
    /// <summary>
    /// The application's main window: build C's port of the readable Quaratia.Forms.QuaratiaForm
    /// onto the form base sxLR.dxL6. It holds the desktop client shown in it, and closing it ends
    /// the application.
    /// </summary>
    public class XX8 : sxLR.dxL6
    {
        private hdw.Xdn client;
        private bool isClosed;

        public XX8(WindowExStyles? styles = null)
            : base(styles)
        {
            VxDz.txDm.oWct5B();
            this.DoubleBuffered = true;
            this.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// The minimum size is 640x480 scaled by ContentScale, and the form is not shown here.
        /// </summary>
        public static XX8 Create(object caption, WindowExStyles? styles = null)
        {
            XX8 form = new XX8(styles);
            form.Text = (string)caption;
            form.MinimumSize = new Size((int)Math.Round(640 * form.ContentScale), (int)Math.Round(480 * form.ContentScale));
            form.Init(false);
            return form;
        }

        public hdw.Xdn Client
        {
            get { return client; }
            set { client = value; }
        }

        public bool IsClosed
        {
            get { return isClosed; }
            set { isClosed = value; }
        }

        /// <summary>
        /// Tests the client's active item against the condition and returns it when it passes;
        /// returns null when there is no client, no active item, or the condition fails. The
        /// condition may be called with null.
        /// </summary>
        public object GetControlFromActiveHost(HgT.ag8<object> condition)
        {
            object activeHost = Client == null ? null : Client.bxo();
            return condition(activeHost) ? activeHost : null;
        }

        /// <summary>
        /// Closing this form ends the application: the settings are saved and Application.Exit is
        /// called after the base handler runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            IsClosed = true;
            base.OnClosed(e);
            pdN.Yd3.hsr();
            Application.Exit();
        }

        public override void PushDialogSize(global::Quaratia.SizeD size, bool flag = true)
        {
        }

        public override void PopDialogSize()
        {
        }
    }
}
