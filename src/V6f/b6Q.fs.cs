/*
 * Defines a selectable menu row that shows a label and, when selected, a check mark, a radio dot
 * or a swapped label, depending on its SelectedType. Its size is measured once in the constructor
 * from the label text. Painting uses the 25-unit text indent and 5-unit top inset that the
 * measured padding allows for. Changing Selected raises SelectedChanged and calls COF6, which cLWe
 * also calls.
 */
using System;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;

namespace V6f
{
    public class FilterMenuItem : YOL6.TOLR
    {
        private readonly string text;

        private readonly string altText;

        private readonly SelectedType type;

        private bool selected;

        private readonly pIyO.SimpleWeakEvent selectedChangedHandlers;

        /// <summary>
        /// Type and Font are assigned before MeasureSize runs because it reads both. Selected is
        /// set through the property, so a true initial value raises SelectedChanged before any
        /// handler can subscribe and calls COF6 before Font is set.
        /// </summary>
        public FilterMenuItem(string text, bool selected, FontServices.FontSpec font, SelectedType type = SelectedType.CheckBox, string altText = null)
        {
            dLvA.DLvO.MTTr();
            this.selectedChangedHandlers = new pIyO.SimpleWeakEvent();
            this.text = text;
            this.altText = altText;
            this.Selected = selected;
            this.type = type;
            this.Font = font;
            this.Size = this.MeasureSize();
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                // Assigning the current value returns early, so no event is raised and COF6 is not
                // called.
                if (this.Selected == value)
                {
                    return;
                }
                this.selected = value;
                this.OnSelectedChanged();
                this.COF6(false, false);
            }
        }

        public event EventHandler SelectedChanged
        {
            add
            {
                this.selectedChangedHandlers.Add(value, true);
            }
            remove
            {
                this.selectedChangedHandlers.Remove(value);
            }
        }

        private void OnSelectedChanged()
        {
            this.selectedChangedHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Measures text with a 10000 width limit. For an AltText item it takes the Max of the text
        /// and altText sizes, so either label fits when painting swaps them. The added 35 by 10
        /// covers the 25 left indent plus 10 of width, and 5 above plus 5 below; a label measuring
        /// 80 by 14 gives 115 by 24.
        /// </summary>
        public global::Geometry.Size2D MeasureSize()
        {
            global::Geometry.Size2D size = XOFN.YOFg.bOFb(this.text, this.Font, 10000d, true);
            if (this.type == SelectedType.AltText)
            {
                size = size.Max(XOFN.YOFg.bOFb(this.altText, this.Font, 10000d, true));
            }
            return size + new global::Geometry.Size2D(35d, 10d);
        }

        protected override void cLWe(EventArgs e)
        {
            this.COF6(false, false);
            base.cLWe(e);
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            string label = this.text;
            if (this.YOs7())
            {
                // When YOs7() is true, the wO9U() rect is filled with HighlightColor as a rounded
                // rectangle before the marker and text are drawn.
                graphics.QFgk(gUig.yUir.zUBD().HighlightColor.pABp(), AAfl.ShapePath.CreateRoundedRectangle(this.wO9U(), default(BAW8.BoundingBox?), BoxModel.BorderBox, 0d));
            }
            if (this.Selected)
            {
                switch (this.type)
                {
                    case SelectedType.CheckBox:
                    {
                        global::Geometry.Rect bounds = this.wO9U();
                        // The 10 by 8 check icon is placed with PAZt.Center inside a 15-wide
                        // column starting at (5, 5), whose height is the item height minus 10; at
                        // height 24 that column is 15 by 14.
                        global::Geometry.Rect iconBounds = eAZd.PAZt.Center(new global::Geometry.Rect(0d, 0d, 10d, 8d), new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(5d, 5d), new global::Geometry.Size2D(15d, bounds.Height - 10d)));
                        gUig.yUir.MUiv(graphics, pU1q.HU1M.check_icon, iconBounds.lA5l(0), ButtonRenderState.Default);
                        break;
                    }
                    case SelectedType.Radio:
                    {
                        global::Geometry.Rect bounds = this.wO9U();
                        // The 5 by 5 dot uses a column of the same size, starting at (8, 5).
                        global::Geometry.Rect dotBounds = eAZd.PAZt.Center(new global::Geometry.Rect(0d, 0d, 5d, 5d), new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(8d, 5d), new global::Geometry.Size2D(15d, bounds.Height - 10d)));
                        AAfl.ShapePath dot = new AAfl.ShapePath(default(BAW8.BoundingBox?), BoxModel.BorderBox);
                        dot.AddEllipse((NA5v.GA5f)dotBounds.lA5l(0));
                        graphics.QFgk(gUig.yUir.zUBD().IconSelectedColor.pABp(), dot);
                        break;
                    }
                    case SelectedType.AltText:
                        // AltText draws no marker; it paints altText in place of text.
                        label = this.altText;
                        break;
                }
            }
            // Text is drawn at (25, 5), sized by dFNg with a 65000 width limit, after any
            // highlight and marker.
            graphics.PFgp(label, this.Font, gUig.yUir.zUBD().PrimaryTextColor.pABp(), new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(25d, 5d), graphics.dFNg(label, this.Font, 65000d, true)));
            base.OnPaint(e);
        }
    }
}
