/*
 * Implements a context-menu item that shows a text label and a selected state, drawn as a check
 * icon, a small filled dot, or a swap to alternate text. The constructor stores the texts, sets
 * Selected, then sizes the item from the measured text. Changing Selected raises SelectedChanged
 * through a weak event and calls WYUT(false, false). OnPaint fills a highlight when FYQh() is
 * true, draws the indicator chosen by _type, then draws the current text.
 */
using Quaratia.Client.WindowlessControls;
using System;
using System.Collections.Generic;

namespace ContextMenuItems
{
    public class CheckBoxMenuItem : Ywq.Gwu
    {
        /// <summary>
        /// Text that is printed along side checkbox
        /// </summary>
        private readonly string _content;

        /// <summary>
        /// Text that is printed along side checkbox when Type is AltText and the item is selected
        /// </summary>
        private readonly string _altText;

        /// <summary>
        /// How the selected state is drawn
        /// </summary>
        private readonly SelectedType _type;

        /// <summary>
        /// field for checkbox state
        /// </summary>
        private bool _selected;

        /// <summary>
        /// event triggered when the checkbox state changes
        /// </summary>
        private readonly EventHelpers.WeakEvent _selectedChanged = new EventHelpers.WeakEvent();

        /// <summary>
        /// Font and _type are assigned before CalculateRequiredSize runs, because that method reads
        /// both; passing selected as true here goes through the Selected setter and fires its
        /// change path.
        /// </summary>
        public CheckBoxMenuItem(string content, bool selected, orKY.DrKi font, SelectedType type = SelectedType.CheckBox, string alterText = null)
        {
            _content = content;
            _altText = alterText;
            Selected = selected;
            _type = type;
            this.Font = font;
            this.Size = CalculateRequiredSize();
        }

        /// <summary>
        /// Whether or not the checkbox is checked or not.
        /// Optionally, you can hook into <see cref="SelectedChanged"/> to get notifications
        /// about when this value changes
        /// </summary>
        public bool Selected
        {
            get => _selected;
            set
            {
                // Assigning the current value returns early, so neither a SelectedChanged event
                // nor a WYUT call happens.
                if (Selected == value) return;
                _selected = value;
                OnSelectedChanged();
                WYUT(false, false);
            }
        }

        public event System.EventHandler SelectedChanged
        {
            add
            {
                // Handlers are kept by the WeakEvent helper rather than in an ordinary delegate
                // field.
                _selectedChanged.Add(value, true);
            }
            remove
            {
                _selectedChanged.Remove(value);
            }
        }

        private void OnSelectedChanged()
        {
            _selectedChanged.Raise(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Calculates the required size of this checkbox item
        /// </summary>
        /// <returns>The required size</returns>
        public xrnm.wrnp CalculateRequiredSize()
        {
            // The text is measured with a 10000 width limit; in AltText mode the alternate text is
            // also measured and merged through EcIn so either string can be shown.
            xrnm.wrnp size = Qw3.kwG.cYUn(_content, Font, 10000d, true);
            if (_type == SelectedType.AltText)
            {
                size = size.EcIn(Qw3.kwG.cYUn(_altText, Font, 10000d, true));
            }
            // Adds 35 to the width and 10 to the height; for example, text measuring 100 by 16
            // gives a 135 by 26 item, leaving room for the indicator area before the text drawn at
            // x 25.
            return size + new xrnm.wrnp(35d, 10d);
        }

        protected override void NFd4(System.EventArgs e)
        {
            WYUT(false, false);
            base.NFd4(e);
        }

        /// <summary>
        /// Main paint method
        /// </summary>
        /// <param name="a"></param>
        public override void OnPaint(N7s.v7P a)
        {
            lrbk.FrbA renderTarget = a.OqSN();
            string text = _content;

            // When FYQh() is true, the whole CYQ8() rectangle is filled with the theme highlight
            // colour before anything else is drawn.
            if (FYQh())
            {
                renderTarget.kFQ9(hOX.TOf.Uqam().HighlightColor.mnQn(),
                    ShapeGeometry.ShapePath.Rectangle(CYQ8(), default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox, 0d));
            }

            if (Selected)
            {
                DrxM.prxs box;

                // Only AltText changes the drawn string; CheckBox and Radio keep _content and add
                // an indicator.
                switch (_type)
                {
                    case SelectedType.CheckBox:
                        BrbP.Jrb4 graphic = t7O.c77.check_icon;
                        DrxM.prxs checkbox1 = new DrxM.prxs(0d, 0d, 10d, 8d);
                        irxv.srxh position = new irxv.srxh(5d, 5d);
                        double widthSizer = 15d;
                        box = CYQ8();
                        // Centres the 10 by 8 icon in a strip 15 wide starting at (5, 5), whose
                        // height is the item height minus 10.
                        box = lrVk.hrVA.Center(checkbox1, new DrxM.prxs(position, new xrnm.wrnp(widthSizer, box.Height - 10d)));
                        hOX.TOf.XqMF(renderTarget, graphic, box.Vcjt(0), Quaratia.Platform.ButtonRenderState.Default);
                        break;

                    case SelectedType.Radio:
                        DrxM.prxs checkbox2 = new DrxM.prxs(0d, 0d, 5d, 5d);
                        irxv.srxh position2 = new irxv.srxh(8d, 5d);
                        double widthSizer2 = 15d;
                        box = CYQ8();
                        // Same centring as the check icon but for a 5 by 5 dot in a strip starting
                        // at (8, 5), filled as an ellipse in the accent colour.
                        box = lrVk.hrVA.Center(checkbox2, new DrxM.prxs(position2, new xrnm.wrnp(widthSizer2, box.Height - 10d)));
                        DrxM.prxs dotBounds = box.Vcjt(0);
                        ShapeGeometry.ShapePath dot = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
                        dot.Ellipse((zrxP.Erx4)dotBounds);
                        renderTarget.kFQ9(hOX.TOf.Uqam().CanvasAccentColor.mnQn(), dot);
                        break;

                    case SelectedType.AltText:
                        text = _altText;
                        break;
                }
            }

            // Text is placed at (25, 5) with a size measured from the same string being drawn, so
            // the alternate text gets its own bounds when shown.
            renderTarget.FFQe(text, Font,
                hOX.TOf.Uqam().PrimaryTextColor.mnQn(),
                new DrxM.prxs(new irxv.srxh(25d, 5d),
                    renderTarget.YFQT(text, Font, 65000d, true)));

            base.OnPaint(a);
        }

    }
}
