using System;
using Quaratia.Client.Properties;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;
using SizeD = global::Geometry.Size2D;
using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace WindowlessMenus
{
    /// <summary>
    /// A menu item with a checkbox.
    /// </summary>
    public class CheckBoxMenuItem : MenuItem
    {
        private readonly string _label;
        private readonly string _altText;

        private readonly SelectedType _type;

        private bool _selected;

        private readonly global::pIyO.SimpleWeakEvent _selectedChangedHandlers;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBoxMenuItem"/> class.
        /// </summary>
        /// <param name="label">The label for the checkbox/radio.</param>
        /// <param name="selected">Whether the checkbox/radio should initally be checked.</param>
        /// <param name="font">The font used for the label.</param>
        /// <param name="type">The type of menu item - checkbox or radio.</param>
        /// <param name="altText">Text shown instead of the label while an alternate text item is selected.</param>
        public CheckBoxMenuItem(
            string label,
            bool selected,
            WindowlessFont font,
            SelectedType type = SelectedType.CheckBox,
            string altText = null)
        {
            this._selectedChangedHandlers = new global::pIyO.SimpleWeakEvent();
            this._label = label;
            this._altText = altText;
            // Selected is assigned before _type and the font. The setter calls Invalidate, so any
            // redraw it triggers runs before those fields are set.
            this.Selected = selected;
            this._type = type;
            this.Font = font;
            this.Size = MenuSize();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the menu item is selected.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // This runs only on a real change, so setting the same value raises no event and
                // causes no repaint.
                if (Selected != value)
                {
                    _selected = value;
                    OnSelectedChanged();
                    Invalidate(false, false);
                }
            }
        }

        /// <summary>
        /// Occurs when the selection state changes.
        /// </summary>
        public event EventHandler SelectedChanged
        {
            add
            {
                _selectedChangedHandlers.Add(value, true);
            }

            remove
            {
                _selectedChangedHandlers.Remove(value);
            }
        }

        private void OnSelectedChanged()
        {
            _selectedChangedHandlers.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the size of the checkbox/radio and text.
        /// </summary>
        /// <returns>Size.</returns>
        public SizeD MenuSize()
        {
            // The 10000 width limit leaves room for the label to fit on one line when measured.
            SizeD box = TextUtils.StringSize(this._label, this.Font, 10000, true);

            if (this._type == SelectedType.AltText)
            {
                // The size covers both texts, so swapping to the alt text when selected never
                // changes the item's size.
                box = box.Max(TextUtils.StringSize(this._altText, this.Font, 10000, true));
            }

            // This pads 35 on the width for the left gutter (text starts at x=25) and 10 on the
            // height for 5 above and 5 below. For example, a 100x14 label gives an item of 135x24.
            return box + new SizeD(35, 10);
        }

        protected override void OnHoverChanged(EventArgs e)
        {
            // Hovering repaints the item so the highlight fill can appear or disappear.
            Invalidate(false, false);
            base.OnHoverChanged(e);
        }

        /// <summary>
        /// Render the checkboxes.
        /// </summary>
        /// <param name="e">Paint context from the graphics window.</param>
        public override void OnPaint(RenderContext e)
        {
            GraphicsDirect graphics = e.GetGraphics();
            string displayText = _label;

            if (IsHovered())
            {
                graphics.Fill(
                    PublishUtils.CurrentTheme().HighlightColor.ToBrush(),
                    RoundedRectangle.Create(GetBounds(), null, BoxModel.BorderBox, 0));
            }

            if (Selected)
            {
                switch (_type)
                {
                    case SelectedType.CheckBox:
                        var icon = Resources.check_icon;
                        PointD checkBoxOffset = new PointD(5, 5);
                        double checkBoxXOffset = 15;
                        // The 10x8 check icon is centred in a 15-wide column starting at (5,5),
                        // with the height shrunk by 10 for the top and bottom margins.
                        RectD checkBox = TransformUtils.Center(
                            new RectD(0, 0, 10, 8),
                            new RectD(
                                checkBoxOffset,
                                new SizeD(checkBoxXOffset, GetBounds().Height - 10)));
                        // The rectangle is snapped with Snap(0) before drawing the icon.
                        PublishUtils.CheckButton(graphics, icon, checkBox.Snap(0), ButtonRenderState.Default);
                        break;
                    case SelectedType.Radio:
                        PointD radioOffset = new PointD(8, 5);
                        double radioXOffset = 15;
                        // A 5x5 dot is centred in a 15-wide column starting at x=8, so it sits 3
                        // to the right of where a check mark would sit.
                        RectD radio = TransformUtils.Center(
                            new RectD(0, 0, 5, 5),
                            new RectD(
                                radioOffset,
                                new SizeD(radioXOffset, GetBounds().Height - 10)));
                        var dot = new RoundedRectangle(null, BoxModel.BorderBox);
                        dot.SetBounds(radio.Snap(0));
                        graphics.Fill(PublishUtils.CurrentTheme().GetSelectionColor().ToBrush(), dot);
                        break;
                    case SelectedType.AltText:
                        // An AltText item draws no mark; selection is shown only by the swapped
                        // text.
                        displayText = _altText;
                        break;
                }
            }

            graphics.DrawText(
                displayText,
                this.Font,
                PublishUtils.CurrentTheme().PrimaryTextColor.ToBrush(),
                new RectD(new PointD(25, 5), graphics.MeasureText(displayText, this.Font, 65000, true)));

            base.OnPaint(e);
        }
    }
}
