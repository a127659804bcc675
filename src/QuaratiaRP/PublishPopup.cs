/*
 * Builds a fixed 150×65 coach-mark popup holding a title label, a description label under it and a
 * small close button in the top-right corner. It paints its own background and a one-pixel
 * outline. The coach-mark locator and the close button both start hidden. The background colour
 * depends on whether the popup is floating.
 */
using System;
using Quaratia;
using Quaratia.Diagram;
using Quaratia.Model;
using Quaratia.NewProject.RenderNew;
using Quaratia.NewProject.WE;
using Quaratia.Platform;
using Quaratia.Platform.Core.Model;
using Quaratia.Platform.Core.SharedWindow;
using Quaratia.Platform.Core.View;
using Quaratia.Platform.Core.ViewModel;
using Quaratia.Platform.WindowlessControls;
using QuaratiaRP.CoreControls.Common.Win;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using SolidBrush = global::FrKM.ErKs;
using AxFont = global::orKY.DrKi;
using PaintEventArgs = global::N7s.v7P;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using Label = global::V0H.TextLabel;

namespace QuaratiaRP
{
    public class PublishPopup : CompositedControl
    {
        /// <summary>
        /// Created with the editor and this popup; the controller adds it to its own controls.
        /// </summary>
        internal readonly PublishToolbarShowPopupForOnBoarding coachMarkLocator;
        internal readonly Label tabTitle;
        internal readonly Label desc;
        internal readonly CloseButton btnClose;
        /// <summary>
        /// Layout depends on the width: the description gets 150 - 12 = 138 px, leaving 6 px on
        /// each side, and the close button's x is 150 - 8 - 7 = 135, which puts it 7 px from the
        /// right edge and 7 px from the top.
        /// </summary>
        private static readonly AxSize PopupSize = new AxSize(150, 65);
        private static readonly AxSize ArrowSize = CoachMarkMetrics.ArrowSize;

        public PublishPopup(Editor.Editor editor)
        {
            this.coachMarkLocator = new PublishToolbarShowPopupForOnBoarding(editor, this);
            this.coachMarkLocator.Visible = false;

            Label tabTitle = new Label(
                L.Get(LDef.Get(139360)),
                CoachMarkSettingFactory.Instance().FontAtShowPopup(),
                AxStringAlignment.Near,
                AxStringAlignment.Center,
                ControlSize.Regular,
                true);
            // Title sits 6 px in from the top-left corner.
            tabTitle.Location = new AxPoint(6, 6);
            tabTitle.Cursor = Cursor.Default;
            this.tabTitle = tabTitle;

            Label label = new Label(
                L.Get(LDef.Get(203442)),
                new AxFont(CoachMarkSettingFactory.Instance().FontFamilyAtShowPopup(), 7.5),
                AxStringAlignment.Near,
                AxStringAlignment.Center,
                ControlSize.Regular,
                true);
            // The description starts 6 px below the title, so a title Bottom of 20 gives y = 26;
            // Bounds then repeats that origin and fixes the size at 138×30.
            label.Location = new AxPoint(6, this.tabTitle.Bottom + 6);
            label.Bounds = new AxRect(6, this.tabTitle.Bottom + 6, PopupSize.Width - 12, 30);
            label.Cursor = Cursor.Default;
            // Text is aligned to the top of its 30 px box.
            label.VerticalAlignment = AxStringAlignment.Near;
            this.desc = label;

            var closeButtonSize = new AxSize(8, 8);
            var closeButton = new CloseButton();
            closeButton.Bounds = new AxRect(
                PopupSize.Width - closeButtonSize.Width - 7,
                7,
                closeButtonSize);
            closeButton.GlyphType = CustomDrawType.Close;
            closeButton.Visible = false;
            closeButton.Cursor = Cursor.Default;
            this.btnClose = closeButton;

            // The three children are registered in the order title, description, close button.
            this.Controls(new Qw3.kwG[] { this.tabTitle, this.desc, this.btnClose });
        }

        protected override void OnActivate(EventArgs args)
        {
            // Each activation resets the close button's visibility, with both flags false, before
            // base activation runs.
            this.UpdateVisibilityOfCloseButton(false, false);
            base.OnActivate(args);
        }

        public override Cursor Cursor
        {
            // The getter ignores whatever the setter stored and always reports Default, so the
            // popup shows the default cursor.
            get => Cursor.Default;
            set => base.Cursor = value;
        }

        public override void OnPaint(PaintEventArgs e)
        {
            var gfx = e.OqSN();
            var ibox = new InteractionBox(1, BoxModel.BorderBox);
            var bounds = this.CalculateRectangleBound();
            // The fill and the outline below both use this one box, so the outline follows the
            // filled area exactly.
            ibox.From(bounds.ToShape(), 2, Position.All);

            AxColor backgroundColor;
            // A docked popup uses PublishPopupBackgroundColor, while a floating one uses the
            // floating toolbox header colour.
            if (!this.IsFloating())
            {
                backgroundColor = Common.CurrentTheme().PublishPopupBackgroundColor;
            }
            else
            {
                backgroundColor = Common.CurrentTheme().FloatingToolboxHeaderColor;
            }

            gfx.kFQ9(new SolidBrush(backgroundColor), ibox);
            // Outline is one pixel wide, in the theme's coach-mark background colour, and is drawn
            // after the fill.
            gfx.yF5q(
                new SolidPen(
                    Common.CurrentTheme().CoachMarkBackgroundColor,
                    1),
                ibox);

            // Base painting runs last, after the background and outline.
            base.OnPaint(e);
        }
    }
}
