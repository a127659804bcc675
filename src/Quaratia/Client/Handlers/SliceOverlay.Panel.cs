/*
 * Builds and lays out a thin overlay strip with a title, a group of three icon buttons for
 * slicing, a group of three text buttons for crop options, and a close button. The constructor
 * creates every control once and puts them into a single grid sizer held in the layout field.
 * Update is then called with a slice type and the scroll view's rectangle. It stores the type,
 * fits the pointer tracker and the layout to a 24-high strip at the top of that rectangle, and
 * shows either the slice group or the crop group, never both. OnPaint draws a separator line just
 * left of the close button.
 */
using Label = global::V0H.TextLabel;
using Padding = global::Quaratia.Platform.Thickness;
namespace Quaratia.Client.Handlers
{
    using Quaratia.Client.DiagramEditing;
    using Quaratia.Client.Diagramming;
    using Quaratia.Platform;
    using Quaratia.Platform.WindowlessControls;
    using Quaratia.Theme;
    using Platform;
    using Quaratia.Localization;
    using AxRect = global::Geometry.Rect;
    using AxPoint = global::Quaratia.Geometry.Vector2D;
    using AxSize = global::Geometry.Size2D;

    public class SliceOverlayPanel : Control
    {
        /// <summary>
        /// Created with the diagram controller and this panel; Update resets its rectangle each
        /// time the panel is visible.
        /// </summary>
        internal readonly PointerTracker hPointerTracker;
        internal readonly Label titleLabel;
        internal readonly Button SliceBothButton;
        internal readonly Button SliceHorizontalButton;
        internal readonly Button SliceVerticalButton;
        internal readonly Button CropOptionButton1;
        internal readonly Button CropOptionButton2;
        internal readonly Button CropOptionButton3;
        internal readonly Button closeButton;
        private GridSizer layout;
        /// <summary>
        /// Holds the last type passed to Update, stored even when the panel is hidden and layout is
        /// skipped.
        /// </summary>
        private SliceType sliceType;
        public static readonly AxSize IconButtonSize;
        private static readonly AxSize WideButtonSize;

        public SliceOverlayPanel(DiagramController diagramController)
        {
            RuntimeInitializer.Initialize();
            hPointerTracker = new PointerTracker(diagramController, this);
            xFEv(StringDecryptor.Decrypt(196676));
            Button buttonSpecial1 = new Button();
            buttonSpecial1.fYdw(ControlSize.Micro);
            buttonSpecial1.JYke(true);
            buttonSpecial1.OYdK(CustomDrawType.SliceBoth);
            buttonSpecial1.uYkm(false);
            buttonSpecial1.KYk3(true);
            buttonSpecial1.NYkL(true);
            // The third padding value is 5 on the first two icon buttons and 10 on the last, so a
            // wider gap follows each group.
            buttonSpecial1.PYL2(new Padding(0.0, 0.0, 5.0, 0.0));
            string tip = StringDecryptor.Decrypt(196714);
            // Tooltip text goes through GetLinerSlicingTip, which turns a null string into an
            // empty one.
            buttonSpecial1.ToolTip = GetLinerSlicingTip(tip, SliceType.BothSlices);
            SliceBothButton = buttonSpecial1;
            Button buttonSpecial2 = new Button();
            buttonSpecial2.fYdw(ControlSize.Micro);
            buttonSpecial2.JYke(true);
            buttonSpecial2.OYdK(CustomDrawType.SliceHorizontal);
            buttonSpecial2.uYkm(false);
            buttonSpecial2.KYk3(true);
            buttonSpecial2.NYkL(true);
            buttonSpecial2.PYL2(new Padding(0.0, 0.0, 5.0, 0.0));
            string tip2 = StringDecryptor.Decrypt(196776);
            buttonSpecial2.ToolTip = GetLinerSlicingTip(tip2, SliceType.Horizontal);
            SliceHorizontalButton = buttonSpecial2;
            Button buttonSpecial3 = new Button();
            buttonSpecial3.fYdw(ControlSize.Micro);
            buttonSpecial3.JYke(true);
            buttonSpecial3.OYdK(CustomDrawType.SliceVertical);
            buttonSpecial3.uYkm(false);
            buttonSpecial3.KYk3(true);
            buttonSpecial3.NYkL(true);
            buttonSpecial3.PYL2(new Padding(0.0, 0.0, 10.0, 0.0));
            string tip3 = StringDecryptor.Decrypt(196812);
            buttonSpecial3.ToolTip = GetLinerSlicingTip(tip3, SliceType.Vertical);
            SliceVerticalButton = buttonSpecial3;
            // The three crop buttons carry translated text instead of a custom-drawn icon, and
            // Update shows them only when the slice type is not a slice.
            Button button1 = new Button(Localizer.Translate(StringDecryptor.Decrypt(196844)), ControlSize.Regular, false, true, ControlContext.Panel);
            button1.fYdw(ControlSize.Small);
            button1.uYkm(true);
            button1.PYL2(new Padding(0.0, 0.0, 5.0, 0.0));
            button1.vYdR(ControlContext.PanelExt);
            CropOptionButton1 = button1;
            Button button2 = new Button(Localizer.Translate(StringDecryptor.Decrypt(20982)), ControlSize.Regular, false, true, ControlContext.Panel);
            button2.fYdw(ControlSize.Small);
            button2.uYkm(true);
            button2.PYL2(new Padding(0.0, 0.0, 5.0, 0.0));
            button2.vYdR(ControlContext.PanelExt);
            CropOptionButton2 = button2;
            Button button3 = new Button(Localizer.Translate(StringDecryptor.Decrypt(20972)), ControlSize.Regular, false, true, ControlContext.Panel);
            button3.fYdw(ControlSize.Small);
            button3.uYkm(true);
            button3.PYL2(new Padding(0.0, 0.0, 10.0, 0.0));
            button3.vYdR(ControlContext.PanelExt);
            CropOptionButton3 = button3;
            // The close button shows the close_panel image on the right; OnPaint reads its
            // Location to place the separator.
            Button buttonSpecial4 = new Button(Localizer.Translate(StringDecryptor.Decrypt(56812)), ControlSize.Regular, false, true, ControlContext.Panel);
            buttonSpecial4.fYdw(ControlSize.Small);
            buttonSpecial4.uYkm(false);
            buttonSpecial4.Image = Resources.close_panel;
            buttonSpecial4.RYkq(Position.Right);
            buttonSpecial4.MYdF(new AxPoint(-7.0, 0.0));
            buttonSpecial4.OYkc(15.0);
            buttonSpecial4.CYdp(new AxSize(7.0, 0.0));
            buttonSpecial4.vYdR(ControlContext.PanelExt);
            closeButton = buttonSpecial4;
            // Starts with empty text; Update fills it with a translated title chosen by the slice
            // type.
            Label label1 = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
            label1.PYL2(new Padding(5.0, 0.0, 0.0, 0.0));
            label1.FF7y(StringDecryptor.Decrypt(196856));
            label1.Font = ThemeResources.Current.EqHg();
            titleLabel = label1;
            GridSizer gridSizer = new GridSizer();
            gridSizer.qYrN(new SizerRow[1]
            {
                SizerRow.Absolute(20.0, double.MinValue)
            });
            // Nine entries, matching the nine controls passed to LYU6 below; keep the count and
            // order of both arrays aligned when adding or removing a control.
            gridSizer.CYrC(new SizerRow[9]
            {
                SizerRow.Proportion,
                SizerRow.Panel,
                SizerRow.Proportion,
                SizerRow.Proportion,
                SizerRow.Proportion,
                SizerRow.Proportion,
                SizerRow.Proportion,
                SizerRow.Proportion,
                SizerRow.Proportion
            });
            layout = gridSizer;
            // The blank Control after the title sits in the SizerRow.Panel slot between the title
            // and the buttons.
            layout.LYU6(new Control[9]
            {
                titleLabel,
                new Control(),
                SliceBothButton,
                SliceHorizontalButton,
                SliceVerticalButton,
                CropOptionButton1,
                CropOptionButton2,
                CropOptionButton3,
                closeButton
            });
            lYUx(layout, true);
        }

        /// <summary>
        /// Returns tip unchanged, or "" when tip is null, so a tooltip is never set to null.
        /// </summary>
        private string GetLinerSlicingTip(string tip, SliceType sliceType)
        {
            string result = tip;
            if (tip == null)
            {
                result = "";
            }

            return result;
        }

        /// <summary>
        /// WYUT runs before and after the update, and sliceType is saved before the visibility
        /// check, so a hidden panel still records the latest type.
        /// </summary>
        internal void Update(SliceType type, AxRect scrollViewRect)
        {
            WYUT(false, false);
            sliceType = type;
            if (!Visible)
            {
                return;
            }

            // The strip is as wide as the scroll view and 24 high. For a scroll view at (10, 50)
            // that is 800 wide, the tracker covers (10, 50) with size 800 x 24.
            AxSize size = new AxSize(scrollViewRect.Width, 24.0);
            hPointerTracker.wO5I(new AxRect(scrollViewRect.Location, size));
            // The flag picks the button group: true shows the three slice buttons and hides the
            // three crop buttons, false does the opposite.
            bool flag = SliceTypeExtensions.Slice(sliceType);
            SliceVerticalButton.Visible = flag;
            SliceHorizontalButton.Visible = flag;
            SliceBothButton.Visible = flag;
            CropOptionButton2.Visible = !flag;
            CropOptionButton3.Visible = !flag;
            CropOptionButton1.Visible = !flag;
            // Only in slice mode is one button marked: Both uses IsBothSlices, while Horizontal
            // and Vertical need an exact match.
            if (flag)
            {
                SliceBothButton.lYka(SliceTypeExtensions.IsBothSlices(sliceType));
                SliceHorizontalButton.lYka(sliceType == SliceType.Horizontal);
                SliceVerticalButton.lYka(sliceType == SliceType.Vertical);
            }

            string localized;
            if (!flag)
            {
                localized = Localizer.Translate(StringDecryptor.Decrypt(196884));
            }
            else
            {
                localized = Localizer.Translate(StringDecryptor.Decrypt(196916));
            }

            titleLabel.Text = localized;
            // The layout uses the strip's size but panel-local coordinates, starting 2 units down.
            // In the example above it becomes (0, 2) with size 800 x 24.
            layout.BYLA(new AxRect(new AxPoint(0.0, 2.0), size));
            WYUT(false, false);
        }

        /// <summary>
        /// The separator runs from the top to the panel's full Height, 3 units left of the close
        /// button. With the button at x = 700, it is drawn at x = 697.
        /// </summary>
        public override void OnPaint(Graphics g)
        {
            base.OnPaint(g);
            AxPoint axPoint = closeButton.Location;
            double x = axPoint.X - 3.0;
            Canvas canvas = g.OqSN();
            PenColorBrush brushBg = ThemeResources.Uqam().ExtTextColor;
            canvas.dF52(brushBg.cnQc(1.0), new AxPoint(x, 0.0), new AxPoint(x, Height));
        }

        /// <summary>
        /// Sets the shared button sizes once: 18 x 18 for icon buttons and 55 x 18 for wide
        /// buttons.
        /// </summary>
        static SliceOverlayPanel()
        {
            RuntimeInitializer.Initialize();
            IconButtonSize = new AxSize(18.0, 18.0);
            WideButtonSize = new AxSize(55.0, 18.0);
        }
    }
}
