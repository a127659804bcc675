using System;

namespace mEc
{
    /// <summary>
    /// Base of this build's dialog contents: a control shown inside a dialog model
    /// (KEF.BlazorUCDialog, read through D7NI), which is created with the content unless the caller
    /// passes one in, so subclasses can set the model's title, size and events from their
    /// constructors. T7NY wraps the content in a layout with a separator line and an OK / cancel
    /// button row; Enter accepts and Escape cancels. Ported from build A's twin CNUY.lNUB and build
    /// C's H4h.k4c, with only the members this build's callers use.
    /// </summary>
    public partial class hEL : Qw3.kwG
    {
        /// <summary>
        /// Padding of a dialog's outer layout: left, top, right and bottom are 15, 20, 15 and 10.
        /// </summary>
        public static NrVy.prKz s7Ns;
        /// <summary>
        /// Spacing between the rows and items of a dialog's panels.
        /// </summary>
        public static double L7Nx;
        /// <summary>
        /// Gap above a group that follows another one in a dialog.
        /// </summary>
        public static double j7N9;
        /// <summary>
        /// Margin of an inner settings block; build A's twin leaves its matching field unset, so it
        /// is empty on all sides.
        /// </summary>
        public readonly NrVy.prKz J7N6;
        /// <summary>
        /// Margin of the button row when the dialog has no right padding of its own; like J7N6,
        /// build A's twin leaves it unset.
        /// </summary>
        public readonly NrVy.prKz M7Nm;

        private readonly KEF.BlazorUCDialog dialog;
        private Qw3.kwG content;
        private sWC.MWO okButton;
        private sWC.MWO cancelButton;
        private Qw3.kwG leadingContent;
        private Qw3.kwG separator;
        private bool hideSeparator;

        public hEL() : this(new KEF.BlazorUCDialog())
        {
        }

        public hEL(KEF.BlazorUCDialog dialog)
        {
            Lraj.eraw.uYtZJ6();
            this.dialog = dialog ?? new KEF.BlazorUCDialog();
            this.dialog.Window = this;
        }

        /// <summary>
        /// The dialog model that shows this content and holds its result.
        /// </summary>
        public KEF.BlazorUCDialog D7NI()
        {
            return dialog;
        }

        /// <summary>
        /// Shows the dialog modally and returns how it was closed.
        /// </summary>
        public Quaratia.Platform.AxDialogResult J7Nn()
        {
            return D7NI().mFEN();
        }

        /// <summary>
        /// The single control the content shows; assigning another one replaces it, assigning the
        /// same one again does nothing.
        /// </summary>
        public Qw3.kwG Content
        {
            get { return content; }
            set
            {
                if (content == value)
                {
                    return;
                }
                if (content != null)
                {
                    RemoveControl(content);
                }
                content = value;
                if (content != null)
                {
                    AddControl(content, true);
                }
            }
        }

        public sWC.MWO g7N1()
        {
            return okButton;
        }

        public void S7Nu(sWC.MWO value)
        {
            okButton = value;
        }

        public sWC.MWO A7NR()
        {
            return cancelButton;
        }

        public void U7Ni(sWC.MWO value)
        {
            cancelButton = value;
        }

        /// <summary>
        /// The control placed before the buttons in the button row (a check box, for example).
        /// </summary>
        public void g7NS(Qw3.kwG value)
        {
            leadingContent = value;
        }

        /// <summary>
        /// When set before T7NY, no separator line is put between the content and the buttons.
        /// </summary>
        public void O7NJ(bool value)
        {
            hideSeparator = value;
        }

        /// <summary>
        /// Takes the content out of the control host it was shown in, once its dialog has closed
        /// (build C's twin k4c.Whpf; KEF.BlazorUCDialog calls it after its modal loop).
        /// </summary>
        public void FocusOwner()
        {
            Host = null;
        }

        /// <summary>
        /// The name the dialog stores its window bounds under, so every dialog with this content
        /// type shares them (build C's twin k4c.TypeName).
        /// </summary>
        public virtual string TypeName
        {
            get { return GetType().Name; }
        }

        protected void C7Ng(object sender, P57.H55 e)
        {
            D7NI().Cancel();
        }

        protected void v7Nq(object sender, P57.H55 e)
        {
            D7NI().Ok();
        }

        /// <summary>
        /// Enter confirms and Escape cancels only if the key event is not already marked handled;
        /// the mark is then set so the key acts once. The base handler still runs for every key.
        /// </summary>
        protected internal override void YFvo(P7V.y7K a)
        {
            Quaratia.Constants.AxKeys key = a.sqFb();
            if (key == Quaratia.Constants.AxKeys.Enter)
            {
                if (!a.sqFt())
                {
                    D7NI().Ok();
                    a.CqFz(true);
                }
            }
            else if (key == Quaratia.Constants.AxKeys.Escape)
            {
                if (!a.sqFt())
                {
                    D7NI().Cancel();
                    a.CqFz(true);
                }
            }
            base.YFvo(a);
        }

        static hEL()
        {
            Lraj.eraw.uYtZJ6();
            s7Ns = new NrVy.prKz(15d, 20d, 15d, 10d);
            L7Nx = 10d;
            j7N9 = 10d;
        }
    }
}
