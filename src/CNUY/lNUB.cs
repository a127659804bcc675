/*
 * Builds and runs the content view of a confirm dialog that is paired with a TNOc.DialogControl.
 * UNUE wraps whatever Content holds in a grid with a button row of leading content, OK and cancel,
 * and can add a one-unit separator that OnPaint draws as a line. The buttons, Enter and Escape all
 * route to the paired dialog's Accept or Cancel. Set the leading content, cancel style and
 * separator flag before calling UNUE, because it reads them only while it builds.
 */
using Quaratia.Client;
using Quaratia.Client.Dialogs;
using System;
using Quaratia.Constants;

namespace CNUY 
{
    public class lNUB : vUEa.oUEl
    {
        public readonly BAW8.BoundingBox tNUC;
        public static BAW8.BoundingBox hNUR;
        public static double pNU6;
        public static double YNUP;
        /// <summary>
        /// Becomes the button row's padding in UNUE, but only when this view's own Padding has a
        /// zero right edge.
        /// </summary>
        public readonly BAW8.BoundingBox iNU5;
        /// <summary>
        /// The paired dialog, read through TNUd by the button and key handlers, by UNUE for
        /// captions and bars, and by cNUw to show it.
        /// </summary>
        private TNOc.DialogControl confirmModel;
        private NOVQ.nOVo okButton;
        private oOIL.zOIq cancelButton;
        /// <summary>
        /// Goes in the first column of the button row; UNUE puts an empty YOFg there when this is
        /// null.
        /// </summary>
        private XOFN.YOFg leadingContent;
        /// <summary>
        /// Set only by UNUE when hideSeparator is false; OnPaint draws its line only while this is
        /// non-null.
        /// </summary>
        private XOFN.YOFg separator;
        private string titleText;
        private bool hideSeparator;
        /// <summary>
        /// When null or empty, OnPaint uses the theme's PrimaryBorderColor; otherwise it looks the
        /// color up by this key through zUru.
        /// </summary>
        private string separatorColorKey;
        /// <summary>
        /// In UNUE, Link gives a wOVy.sOVI cancel control built with an empty string; any other
        /// value gives an OOVv.SOVf with POVd(true).
        /// </summary>
        private Quaratia.Client.Dialogs.CancelButtonStyle cancelButtonStyle;
        /// <summary>
        /// A content made without a dialog gets a new one of its own, as build C's k4c does.
        /// </summary>
        public lNUB() : this(new TNOc.DialogControl())
        {
        }
        /// <summary>
        /// The content and its dialog know each other: TNUd() returns the dialog, whose View is
        /// this content.
        /// </summary>
        public lNUB(TNOc.DialogControl dialog)
        {
            dLvA.DLvO.MTTr();
            // The dialog is stored before View is set, so TNUd already returns it when the dialog
            // takes this view.
            wNUm(dialog);
            dialog.View = this;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public TNOc.DialogControl TNUd()
        {
            return confirmModel;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void wNUm(TNOc.DialogControl value)
        {
            confirmModel = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public NOVQ.nOVo cNUo()
        {
            return okButton;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void cNUQ(NOVQ.nOVo value)
        {
            okButton = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public oOIL.zOIq QNUv()
        {
            return cancelButton;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void rNUn(oOIL.zOIq value)
        {
            cancelButton = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public XOFN.YOFg WNU0()
        {
            return leadingContent;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void yNUW(XOFN.YOFg value)
        {
            leadingContent = value;
        }
        public virtual string TypeName
        {
            get { return GetType().Name; }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string qLW9()
        {
            return titleText;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void DLlo(string value)
        {
            titleText = value;
        }
        /// <summary>
        /// Registered on the cancel control by UNUE; it only forwards to the dialog's Cancel.
        /// </summary>
        protected void wNU3(object sender, b14t.c14w e)
        {
            TNUd().Cancel();
        }
        /// <summary>
        /// Registered on the OK button by UNUE; it only forwards to the dialog's Accept.
        /// </summary>
        protected void INUG(object sender, b14t.c14w e)
        {
            TNUd().Accept();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool YNUZ()
        {
            return hideSeparator;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void uNUS(bool value)
        {
            hideSeparator = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public string dNUK()
        {
            return separatorColorKey;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void MNUl(string value)
        {
            separatorColorKey = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Client.Dialogs.CancelButtonStyle RNUk()
        {
            return cancelButtonStyle;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void UNU7(Quaratia.Client.Dialogs.CancelButtonStyle value)
        {
            cancelButtonStyle = value;
        }
        public void UNUE()
        {
            // The current content is kept here because Content is later replaced by the grid,
            // which places this element in its first row.
            XOFN.YOFg originalContent = Content;
            ALWB(Content);
            NOVQ.nOVo ok = new NOVQ.nOVo();
            ok.POVd(true);
            // Stored through the setter before the handler and caption steps, which read the
            // button back through cNUo.
            cNUQ(ok);
            if (RNUk() == Quaratia.Client.Dialogs.CancelButtonStyle.Link)
            {
                rNUn(new wOVy.sOVI(""));
            }
            else
            {
                OOVv.SOVf cancel = new OOVv.SOVf();
                cancel.POVd(true);
                rNUn(cancel);
            }
            TNUd().UpdateTitleBar();
            TNUd().UpdateButtonBar();
            cNUo().GOLJ(new EventHandler<b14t.c14w>(INUG));
            QNUv().GOLJ(new EventHandler<b14t.c14w>(wNU3));
            cNUo().Text = TNUd().AcceptText;
            QNUv().Text = TNUd().CancelText;

            // Outer grid with spacing 15: one PUWI column and two rows, the first for the content
            // (PUWI) and the second for the buttons (VUWy).
            WUWq.GridDefinition layout = new WUWq.GridDefinition();
            layout.pUWp(15d);
            layout.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            layout.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });

            // Button row with spacing 10: a PUWI column for the leading content, then two VUWy
            // columns for the buttons.
            WUWq.GridDefinition buttonRow = new WUWq.GridDefinition();
            buttonRow.pUWp(10d);
            buttonRow.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            buttonRow.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            BAW8.BoundingBox padding = Padding;
            BAW8.BoundingBox rowPadding;
            // With a Padding right edge of 12 the row gets BoundingBox.Zero; with 0 it gets iNU5.
            if (padding.Right != 0d)
            {
                rowPadding = BAW8.BoundingBox.Zero;
            }
            else
            {
                rowPadding = iNU5;
            }
            buttonRow.KO99(rowPadding);

            XOFN.YOFg leading = WNU0();
            if (leading == null)
            {
                leading = new XOFN.YOFg();
            }
            // The leading content is always first; on Mac cancel comes before OK, and on other
            // systems OK comes before cancel.
            if (B12G.C123.Information.oLJQ() != Quaratia.Platform.OS.Mac)
            {
                buttonRow.WOFX(new XOFN.YOFg[] { leading, cNUo(), QNUv() });
            }
            else
            {
                buttonRow.WOFX(new XOFN.YOFg[] { leading, QNUv(), cNUo() });
            }

            layout.WOFX(new XOFN.YOFg[] { originalContent, buttonRow });
            if (!YNUZ())
            {
                separator = new XOFN.YOFg();
                // Calls bUWn with index 1 and a fixed size of 1 to add the separator element.
                layout.bUWn(1, iU02.GridSize.Fixed(1d, double.MinValue), eUWF.ConnectionSettings.gUWs, new XOFN.YOFg[] { separator });
            }
            // Content is replaced last. Calling UNUE again would take this grid as its content and
            // nest another button row inside it.
            Content = layout;
        }
        public override void OnPaint(f1JK.i1Ju a)
        {
            base.OnPaint(a);
            if (separator != null)
            {
                // The line spans the full width of this view at the separator's Y from uO9r, drawn
                // with a pen one unit wide.
                double width = Width;
                global::Quaratia.Geometry.Vector2D bounds = separator.uO9r();
                double y = bounds.Y;
                KABK.fABu color;
                if (EVXj.StringExtensions.IsNullOrEmpty(dNUK()))
                {
                    color = gUig.yUir.zUBD().PrimaryBorderColor;
                }
                else
                {
                    color = gUig.yUir.zUBD().zUru(dNUK());
                }
                AxShape.AxLinePen pen = new AxShape.AxLinePen(color, 1d);
                a.a1Jl().GFgX(pen, 0d, y, width, y);
            }
        }
        public Quaratia.Platform.AxDialogResult cNUw()
        {
            // Blocks in ShowDialog on the paired dialog and passes back its result.
            return TNUd().ShowDialog();
        }
        public void pNUt()
        {
            // Nothing happens when the view has no host.
            Quaratia.UI.Controls.ControlHost host = Host;
            if (host != null)
            {
                host.Clear();
            }
        }
        protected internal override void OL0r(S18i.p18b a)
        {
            Quaratia.Constants.AxKeys key = a.Q18m();
            // Enter accepts and Escape cancels, but only when a.L18v() is false; J18n(true) is
            // then called so the key is marked as used. Other keys do nothing here.
            if (key == Quaratia.Constants.AxKeys.Enter)
            {
                if (!a.L18v())
                {
                    TNUd().Accept();
                    a.J18n(true);
                }
            }
            else if (key == Quaratia.Constants.AxKeys.Escape)
            {
                if (!a.L18v())
                {
                    TNUd().Cancel();
                    a.J18n(true);
                }
            }
            // The base handler runs for every key, including Enter and Escape after they have been
            // acted on.
            base.OL0r(a);
        }
        static lNUB()
        {
            dLvA.DLvO.MTTr();
            // Shared defaults: hNUR gets box values 15, 20, 15, 10, and pNU6 and YNUP both get 10.
            hNUR = new BAW8.BoundingBox(15d, 20d, 15d, 10d);
            pNU6 = 10d;
            YNUP = 10d;
        }
    }
}
