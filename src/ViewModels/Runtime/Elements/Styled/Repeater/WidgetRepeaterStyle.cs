/*
 * Gives a repeater's style typed read and write access to its border, fill, padding, layout, item
 * colour, paging and local-default settings, on top of a StyleStack of Rt.ExxI entries. Every
 * getter fetches its entry from the inherited indexer by a PName key and casts it to yxda.Cxdq of
 * the value type. Every setter hands the key and value to the inherited SetProp. No state is kept
 * in this class, so reads and writes meet only in the base store, and no call order is required.
 */
using Rt = Wxxr;
using System.Collections.Generic;
using GxQJ;
using Quaratia.Constants;
using Quaratia.Platform;
using nxxY;

namespace ViewModels.Runtime.Elements.Styled.Repeater
{
    /// <summary>
    /// Adds no fields, so two instances differ only in the styles held by the base.
    /// </summary>
    public class WidgetRepeaterStyle : StyleStack<Rt.ExxI>
    {
        /// <summary>
        /// Calling with no arguments gives an empty params array, which is how Create builds its
        /// instance.
        /// </summary>
        public WidgetRepeaterStyle(params Rt.ExxI[] styles) : base(styles)
        {
        }

        /// <summary>
        /// Takes any sequence of styles, such as a list, for the base to hold.
        /// </summary>
        public WidgetRepeaterStyle(IEnumerable<Rt.ExxI> styles) : base(styles)
        {
        }
        /// <summary>
        /// Returns a fresh, empty WidgetRepeaterStyle rather than a plain StyleStack, so code that
        /// builds a new stack through this override still gets the repeater accessors.
        /// </summary>
        public override StyleStack<Rt.ExxI> Create()
        {
            return new WidgetRepeaterStyle();
        }

        #region accessors
        /// <summary>
        /// The detour through object turns the conversion into a runtime cast, so an entry stored
        /// under a different generic type throws InvalidCastException here instead of being refused
        /// at compile time.
        /// </summary>
        public yxda.Cxdq<NxQk> BorderFillProperty()
        {
            return (yxda.Cxdq<NxQk>)(object)this[PName.BORDER_FILL];
        }
        public yxda.Cxdq<double> BorderWidthProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.BORDER_WIDTH];
        }
        public yxda.Cxdq<LineStyle> LinePatternProperty()
        {
            return (yxda.Cxdq<LineStyle>)(object)this[PName.LINE_PATTERN];
        }
        public yxda.Cxdq<double> CornerRadiusProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.CORNER_RADIUS];
        }
        public yxda.Cxdq<NxQk> FillProperty()
        {
            return (yxda.Cxdq<NxQk>)(object)this[PName.FILL];
        }
        public yxda.Cxdq<double> PaddingLeftProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.PADDING_LEFT];
        }
        public yxda.Cxdq<double> PaddingTopProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.PADDING_TOP];
        }
        public yxda.Cxdq<double> PaddingRightProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.PADDING_RIGHT];
        }
        public yxda.Cxdq<double> PaddingBottomProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.PADDING_BOTTOM];
        }
        public yxda.Cxdq<int> WrapProperty()
        {
            // Typed as int, so an entry stored for WRAP as Cxdq<double> fails the cast even though
            // the number could convert.
            return (yxda.Cxdq<int>)(object)this[PName.WRAP];
        }
        public yxda.Cxdq<bool> VerticalProperty()
        {
            return (yxda.Cxdq<bool>)(object)this[PName.VERTICAL];
        }
        public yxda.Cxdq<double> HorizontalSpacingProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.HORIZONTAL_SPACING];
        }
        public yxda.Cxdq<double> VerticalSpacingProperty()
        {
            return (yxda.Cxdq<double>)(object)this[PName.VERTICAL_SPACING];
        }
        public yxda.Cxdq<NxQk> ItemBackColorProperty()
        {
            return (yxda.Cxdq<NxQk>)(object)this[PName.ITEM_BACK_COLOR];
        }
        /// <summary>
        /// Pairs with ItemAltColorProperty: the flag and the colour are separate entries, and
        /// setting one leaves the other as it was.
        /// </summary>
        public yxda.Cxdq<bool> ItemHasAltColorProperty()
        {
            return (yxda.Cxdq<bool>)(object)this[PName.ITEM_HAS_ALT_COLOR];
        }
        public yxda.Cxdq<NxQk> ItemAltColorProperty()
        {
            return (yxda.Cxdq<NxQk>)(object)this[PName.ITEM_ALT_COLOR];
        }
        /// <summary>
        /// Read by GetItemsPerPage and written through SetProp under the same key, so both routes
        /// see the same value.
        /// </summary>
        public yxda.Cxdq<int> ItemsPerPageProperty()
        {
            return (yxda.Cxdq<int>)(object)this[PName.ITEMS_PER_PAGE];
        }
        public yxda.Cxdq<int> StartPageProperty()
        {
            return (yxda.Cxdq<int>)(object)this[PName.START_PAGE];
        }
        public yxda.Cxdq<bool> LoadLocalDefaultProperty()
        {
            return (yxda.Cxdq<bool>)(object)this[PName.LOAD_LOCAL_DEFAULT];
        }
        #endregion
        /// <summary>
        /// Reads through BorderFillProperty on every call, so a value set by SetBorderFill shows on
        /// the next read; if the indexer yields null, reading Value throws NullReferenceException.
        /// </summary>
        public NxQk GetBorderFill()
        {
            return BorderFillProperty().Value;
        }

        /// <summary>
        /// Writes go only through SetProp; any check on the value is left to the base.
        /// </summary>
        public void SetBorderFill(NxQk value)
        {
            SetProp(PName.BORDER_FILL, value);
        }

        public double BorderWidth
        {
            // Each read fetches the property from the store again, so a change made through SetProp
            // shows on the next read.
            get { return BorderWidthProperty().Value; }
            set { SetProp(PName.BORDER_WIDTH, value); }
        }

        public LineStyle GetLinePattern()
        {
            return LinePatternProperty().Value;
        }

        public void SetLinePattern(LineStyle value)
        {
            SetProp(PName.LINE_PATTERN, value);
        }

        /// <summary>
        /// Property form and Get/Set method pairs both map to one PName key each, so neither form
        /// holds its own copy.
        /// </summary>
        public double CornerRadius
        {
            get { return CornerRadiusProperty().Value; }
            set { SetProp(PName.CORNER_RADIUS, value); }
        }

        public NxQk GetFill()
        {
            return FillProperty().Value;
        }

        public void SetFill(NxQk value)
        {
            SetProp(PName.FILL, value);
        }

        public double PaddingLeft
        {
            get { return PaddingLeftProperty().Value; }
            set { SetProp(PName.PADDING_LEFT, value); }
        }

        public double PaddingTop
        {
            get { return PaddingTopProperty().Value; }
            set { SetProp(PName.PADDING_TOP, value); }
        }

        public double PaddingRight
        {
            get { return PaddingRightProperty().Value; }
            set { SetProp(PName.PADDING_RIGHT, value); }
        }

        public double PaddingBottom
        {
            get { return PaddingBottomProperty().Value; }
            set { SetProp(PName.PADDING_BOTTOM, value); }
        }

        /// <summary>
        /// An int wrap setting; this class sets no range or default for it.
        /// </summary>
        public int Wrap
        {
            get { return WrapProperty().Value; }
            set { SetProp(PName.WRAP, value); }
        }

        /// <summary>
        /// A bool value, so a getter gives only true or false and never a third state.
        /// </summary>
        public bool Vertical
        {
            get { return VerticalProperty().Value; }
            set { SetProp(PName.VERTICAL, value); }
        }

        public double GetHorizontalSpacing()
        {
            return HorizontalSpacingProperty().Value;
        }

        public void SetHorizontalSpacing(double value)
        {
            SetProp(PName.HORIZONTAL_SPACING, value);
        }

        public double GetVerticalSpacing()
        {
            return VerticalSpacingProperty().Value;
        }

        public void SetVerticalSpacing(double value)
        {
            SetProp(PName.VERTICAL_SPACING, value);
        }

        /// <summary>
        /// The colour for repeater items, kept apart from FILL, which GetFill reads under its own
        /// key.
        /// </summary>
        public NxQk GetItemBackColor()
        {
            return ItemBackColorProperty().Value;
        }

        public void SetItemBackColor(NxQk value)
        {
            SetProp(PName.ITEM_BACK_COLOR, value);
        }

        public bool GetItemHasAltColor()
        {
            return ItemHasAltColorProperty().Value;
        }

        public void SetItemHasAltColor(bool value)
        {
            SetProp(PName.ITEM_HAS_ALT_COLOR, value);
        }

        /// <summary>
        /// Read apart from GetItemHasAltColor, so the stored colour comes back whether or not the
        /// flag is set.
        /// </summary>
        public NxQk GetItemAltColor()
        {
            return ItemAltColorProperty().Value;
        }

        public void SetItemAltColor(NxQk value)
        {
            SetProp(PName.ITEM_ALT_COLOR, value);
        }

        public int GetItemsPerPage()
        {
            return ItemsPerPageProperty().Value;
        }

        public void SetItemsPerPage(int value)
        {
            SetProp(PName.ITEMS_PER_PAGE, value);
        }

        /// <summary>
        /// Exposed as a property while ItemsPerPage uses methods; both read the store on each
        /// access.
        /// </summary>
        public int StartPage
        {
            get { return StartPageProperty().Value; }
            set { SetProp(PName.START_PAGE, value); }
        }

        public bool GetLoadLocalDefault()
        {
            return LoadLocalDefaultProperty().Value;
        }

        /// <summary>
        /// Stored under LOAD_LOCAL_DEFAULT and read back by GetLoadLocalDefault through the same
        /// key.
        /// </summary>
        public void SetLoadLocalDefault(bool value)
        {
            SetProp(PName.LOAD_LOCAL_DEFAULT, value);
        }
    }
}
