/*
 * Wraps a widget's existing content in a grid that adds an optional one-unit separator row and a
 * row of message, affirm and cancel buttons. Actions are passed to a DialogRenderer. BuildLayout
 * needs Renderer to be set first, because it calls the renderer for setup and for the button
 * captions. OnPaint draws the separator from the position the layout gave it. Enter and Escape
 * follow the same renderer paths as the two button clicks.
 */
#nullable disable
using Quaratia.Components.Dialog;
using Quaratia.Constants;
using Quaratia.Model.Page.Widget;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Drawing.Fonts;
using Quaratia.Platform.Eventing;
using Quaratia.Platform.Platform;
using Quaratia.Platform.UI;
using Quaratia.Platform.UI.Renderer;
using Quaratia.Platform.UI.Strings;
using Quaratia.Platform.Util;
using Quaratia.Scripting;
using Quaratia.Scripting.Edit;
using Quaratia.Scripting.Structure;
using Quaratia.Sharing.Export;
using Quaratia.Sharing.Util;
using Quaratia.Util;
using Quaratia.Util.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using StringUtil = global::MelsaVan.StringExtensions;
using AxPaintEventArgs = global::N7s.v7P;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using Padding = global::Quaratia.Platform.Thickness;
using AxKeyEventArgs = global::Cvq.gv7;

namespace Quaratia.Model.Page.CodeObject
{
    public class RpDialog : RpWidget
    {
        public readonly Padding ContentPadding;
        public static Padding MarginSpace;
        public static double TopMargin;
        public static double BottomMargin;
        public readonly Padding ButtonPadding;

        /// <summary>
        /// These margins are static, so every dialog instance shares them, and a change made by one
        /// dialog affects all of them.
        /// </summary>
        static RpDialog() {
            MarginSpace = new Padding(15, 20, 15, 10);
            TopMargin = 10;
            BottomMargin = 10;
        }

        private DialogRenderer _renderer;
        [CodeHideFromEditor, CodeHideFromIntellisense]
        public DialogRenderer Renderer
        {
            get { return _renderer; }
            set { _renderer = value; }
        }
        private AxPrimaryButton _affirmButton;
        public AxPrimaryButton AffirmButton
        {
            get { return _affirmButton; }
            set { _affirmButton = value; }
        }
        private AxButton _cancelButton;
        public AxButton CancelButton
        {
            get { return _cancelButton; }
            set { _cancelButton = value; }
        }
        private AxWidget _messageWidget;
        public AxWidget MessageWidget
        {
            get { return _messageWidget; }
            set { _messageWidget = value; }
        }
        private AxWidget _separator;

        public virtual string TypeName
        {
            get { return GetType().Name; }
        }

        private string _text;
        public override string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        protected void CancelButton_Click(object sender, AxEventArgs e)
        {
            Renderer.Dialog_Cancel();
        }

        protected void AffirmButton_Click(object sender, AxEventArgs e)
        {
            Renderer.Dialog_Affirm();
        }

        private bool _hideSeparator;
        public bool HideSeparator
        {
            get { return _hideSeparator; }
            set { _hideSeparator = value; }
        }
        private string _separatorColor;
        public string SeparatorColor
        {
            get { return _separatorColor; }
            set { _separatorColor = value; }
        }

        public void BuildLayout()
        {
            // The current content is kept before it is detached so that it can be re-parented into
            // the grid's first row further down.
            AxWidget content = Content;
            RemoveChild(Content);

            AxPrimaryButton affirmButton = new AxPrimaryButton();
            affirmButton.SetAutoSize(true);
            AffirmButton = affirmButton;
            AxSecondaryButton cancelButton = new AxSecondaryButton();
            cancelButton.SetAutoSize(true);
            CancelButton = cancelButton;

            // The renderer calls run only after both button properties hold the new buttons. Each
            // call to BuildLayout creates fresh buttons and attaches new Click handlers to them.
            Renderer.Initialize();
            Renderer.UpdateButtons();
            AffirmButton.Click += AffirmButton_Click;
            CancelButton.Click += CancelButton_Click;
            AffirmButton.Text = Renderer.GetAffirmText();
            CancelButton.Text = Renderer.GetCancelText();

            AxGrid layout = new AxGrid();
            layout.SetSpacing(15);
            layout.SetColumns(new[] { GridSizing.GridSize.Star });
            // The content gets the star row and takes all leftover height, while the button row is
            // only as tall as its buttons.
            layout.SetRows(new[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto });

            AxGrid buttonRow = new AxGrid();
            buttonRow.SetSpacing(10);
            // The leading star column absorbs the spare width, which leaves the message on the
            // left and pushes the two auto-sized buttons against the right edge.
            buttonRow.SetColumns(new[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            buttonRow.SetRows(new[] { GridSizing.GridSize.Auto });
            // If the dialog's own right padding is nonzero, the button row gets no padding at all;
            // only when it is zero does ButtonPadding apply.
            buttonRow.SetPadding(Padding.Right != 0 ? Padding.Empty : ButtonPadding);

            // An empty placeholder fills the star column when there is no message, so the buttons
            // still land in the auto columns.
            AxWidget message = MessageWidget ?? new AxWidget();
            // On Mac, Cancel comes before Affirm, so Affirm is the rightmost button; on other
            // systems the order is reversed.
            if (SystemInfo.Information.GetOperatingSystem() == OS.Mac)
            {
                buttonRow.AddChildren(new AxWidget[] { message, CancelButton, AffirmButton });
            }
            else
            {
                buttonRow.AddChildren(new AxWidget[] { message, AffirmButton, CancelButton });
            }
            layout.AddChildren(new AxWidget[] { content, buttonRow });

            if (!HideSeparator)
            {
                _separator = new AxWidget();
                // Row index 1 falls between the content and the button row, which moves down to
                // index 2. The separator widget only reserves this one-unit strip; OnPaint does
                // the drawing.
                layout.InsertRow(1, GridSizing.GridSize.Fixed(1, double.MinValue), GridAlignment.Stretch, new AxWidget[] { _separator });
            }

            Content = layout;
        }

        public override void OnPaint(AxPaintEventArgs e)
        {
            base.OnPaint(e);

            // _separator is null when HideSeparator was set or BuildLayout has not run, and in
            // that case nothing extra is painted.
            if (_separator == null) return;
            int left = 0;
            double right = Width;
            AxPoint location = _separator.GetLocation();
            double top = location.Y;
            // A null or empty SeparatorColor falls back to the default primary border brush.
            IAxBrush broker = StringUtil.IsNullOrEmpty(SeparatorColor) ? HitTestManager.Default.PrimaryBorderColor : HitTestManager.Default.GetBrush(SeparatorColor);
            IAxBrush broker2 = new AxBrushSolid(broker, 1);
            // Both endpoints share the separator's top. For example, with Width 300 and a
            // separator Y of 120, the call gets (0, 120) and (300, 120).
            e.OqSN().dF52(broker2, left, top, right, top);
        }

        public AxDialogResult ShowDialog()
        {
            return Renderer.ShowDialog();
        }
        public void Cancel()
        {
            // Cancelling goes through the host rather than the renderer, and it does nothing while
            // the dialog has no host.
            DialogHost host = Host;
            if (host == null) return;
            host.CancelDialog();
        }

        protected internal override void OnKeyDown(AxKeyEventArgs e)
        {
            // Enter affirms only if no earlier handler consumed the key, and Escape follows the
            // same rule for cancel.
            if (e.KeyCode == AxKeys.Enter && !e.Handled)
            {
                Renderer.Dialog_Affirm();
                e.Handled = true;
            }
            else if (e.KeyCode == AxKeys.Escape)
            {
                if (!e.Handled)
                {
                    Renderer.Dialog_Cancel();
                    e.Handled = true;
                }
            }

            // The base handler runs for every key, even after this method has marked it handled.
            base.OnKeyDown(e);
        }
    }
}
