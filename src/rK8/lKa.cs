using System;

namespace rK8
{
    /// <summary>
    /// Editor mode of a page tab (iHx.QHs) that owns a small hint panel in the editor's top-right
    /// corner: the panel shows while the mode is enabled and not dismissed, its action label
    /// raises this mode's activation (the page then checks the page out), and its close button
    /// dismisses it. Build B's twin is CBg.pBS (its panel CBn.XBx). The panel's message and action
    /// texts are hidden strings whose build C ids are unknown, so they stay empty here.
    /// </summary>
    public class lKa : cSr.DiagramMode
    {
        private bool dismissed;

        private readonly rVz.qVm activatedHandlers;

        private readonly PM6.RMZ editor;

        private readonly HintPanel overlay;

        /// <summary>
        /// Builds the hidden hint panel on the editor: its action label raises this mode's
        /// activation, its close button dismisses the mode, and it follows the editor's changes.
        /// </summary>
        public lKa(PM6.RMZ editor) : base(editor, true)
        {
            VxDz.txDm.oWct5B();
            this.editor = editor;
            activatedHandlers = new rVz.qVm();
            overlay = new HintPanel();
            overlay.Visible = false;
            overlay.actionLabel.osDP(new EventHandler<C20.a2t>(OnOverlayActivated));
            overlay.dismissButton.osDP(new EventHandler<C20.a2t>(OnOverlayDismissed));
            editor.AddControl(overlay, true);
            editor.hMzf(new EventHandler(OnEditorChanged));
            editor.AddHandlerThree(new EventHandler(OnEditorChanged));
            UpdateOverlay();
        }

        public void Ey3k(EventHandler handler)
        {
            activatedHandlers.Add(handler, true);
        }

        private void OnOverlayActivated(object sender, C20.a2t e)
        {
            activatedHandlers.Raise(this, EventArgs.Empty);
            // The click is marked as handled so that it is not passed on to the canvas beneath.
            e.BvgC(true);
        }

        private void OnOverlayDismissed(object sender, C20.a2t e)
        {
            Jy3g(true);
            e.BvgC(true);
        }

        public bool Gy3i()
        {
            return dismissed;
        }

        public void Jy3g(bool value)
        {
            // Setting the same value again returns early, so the mode and the panel are not
            // updated a second time.
            if (dismissed == value)
            {
                return;
            }
            dismissed = value;
            // The mode is switched off exactly when it is dismissed, and back on when the
            // dismissal is cleared.
            Qyi1(!dismissed);
            UpdateOverlay();
        }

        private void OnEditorChanged(object sender, EventArgs e)
        {
            UpdateOverlay();
        }

        private void UpdateOverlay()
        {
            // While the mode is disabled the panel is hidden; while it is enabled the panel is
            // moved to the editor's current view but its visibility is left as it is.
            if (wyi3())
            {
                gxqi.Qxqy view = editor.OMjx();
                overlay.Place(new global::Geometry.Vector2D(view.Right, view.Top));
            }
            else
            {
                overlay.Visible = false;
            }
        }

        public override void DragEnter(pvQ.DragDropEventArgs input)
        {
            RefreshOverlayVisibility();
            base.DragEnter(input);
        }

        public override bool MouseMove(QvZ.Sv4 input, Ix7j.jx7C renderer)
        {
            RefreshOverlayVisibility();
            return base.MouseMove(input, renderer);
        }

        private void RefreshOverlayVisibility()
        {
            if (!dismissed && wyi3())
            {
                overlay.Visible = true;
            }
        }

        /// <summary>
        /// The panel is hidden when the pointer leaves the editor, before the base runs.
        /// </summary>
        public override void MouseLeave()
        {
            overlay.Visible = false;
            base.MouseLeave();
        }

        /// <summary>
        /// The hint panel: a 150 by 65 box with a message, an action label under it and a close
        /// button in the top-right corner, drawn as a box rounded by 2 on the popup background (the
        /// floating toolbox header colour while under the mouse, as B's CBn.XBx) with a one-unit
        /// border.
        /// </summary>
        private sealed class HintPanel : GnV.JnP
        {
            internal readonly V0H.TextLabel messageLabel;

            internal readonly V0H.TextLabel actionLabel;

            internal readonly Eff.wfO dismissButton;

            private const double PanelWidth = 150d;

            private const double PanelHeight = 65d;

            public HintPanel()
            {
                Width = PanelWidth;
                Height = PanelHeight;
                messageLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                messageLabel.Location = new global::Geometry.Vector2D(6d, 6d);
                actionLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                // The action label starts 6 units below the message.
                actionLabel.Location = new global::Geometry.Vector2D(6d, messageLabel.Bottom + 6d);
                dismissButton = new Eff.wfO(uvO.Hv0.close, new global::Quaratia.SizeD(8d, 8d));
                // The close button's right edge sits 7 units in from the panel's edge.
                dismissButton.Location = new global::Geometry.Vector2D(PanelWidth - 8d - 7d, 7d);
                AddControls(new GnV.JnP[] { messageLabel, actionLabel, dismissButton });
            }

            /// <summary>
            /// Puts the panel's top-right corner 15 units inside the given corner of the view.
            /// </summary>
            public void Place(global::Geometry.Vector2D topRight)
            {
                Location = new global::Geometry.Vector2D(topRight.X - Width - 15d, topRight.Y + 15d);
            }

            protected override void mC2Q(EventArgs e)
            {
                Invalidate(false, false);
                base.mC2Q(e);
            }

            public override void OnPaint(rvy.pvb e)
            {
                Ix7j.jx7C context = e.uvkq();
                rxAc.PathData outline = new rxAc.PathData(1d, Quaratia.Platform.BoxModel.BorderBox);
                outline.AddRoundedRectangle(ClientRectangle, 2d, Quaratia.Platform.Position.All);
                // Under the mouse the panel takes the floating toolbox header colour.
                context.gCy3((RsoB() ? norratra.HtN.avcn().FloatingToolboxHeaderColor : norratra.HtN.avcn().PublishPopupBackgroundColor).Pm7S(), outline);
                // The border is stroked after the fill so that it stays visible on top of it.
                context.tCyd(norratra.HtN.avcn().CoachMarkBackgroundColor.lm7n(1d), outline);
                base.OnPaint(e);
            }
        }
    }
}
