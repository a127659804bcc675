/*
 * Describes a repeater's style as nineteen named properties, each read and written through a typed
 * wrapper taken from the base indexer. The static constructor fills the property list, then a
 * default table for seven of those names, then one shared built-in instance. BFr8 answers defaults
 * from that table and falls back to the base class for the rest. FL0X walks the property list in
 * order and hands each property, with its default, to OO4b. The plain properties and the Get/Set
 * method pairs further down are two spellings of the same access and reach the same wrapper.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using qAlB = gAlY.qAlB;

namespace RepeaterStyling
{
  public class RepeaterStyle : CO4U.gO41
  {
    /// <summary>
    /// The order of this list is the order in which FL0X builds and passes properties. Every name
    /// listed here is handled by FL0X whether or not it has an accessor below.
    /// </summary>
    public static readonly List<Quaratia.Constants.PName> StyleProperties;
    /// <summary>
    /// Holds defaults only for border fill, border width, fill and the four paddings. Any other
    /// name, such as CORNER_RADIUS or WRAP, is resolved by base.BFr8.
    /// </summary>
    private static readonly Dictionary<Quaratia.Constants.PName, object> DefaultValues;
    public static readonly RepeaterStyle DefaultInstance;

    static RepeaterStyle()
    {
      dLvA.DLvO.MTTr();
      StyleProperties = new List<Quaratia.Constants.PName>()
      {
        Quaratia.Constants.PName.BORDER_FILL,
        Quaratia.Constants.PName.BORDER_WIDTH,
        Quaratia.Constants.PName.LINE_PATTERN,
        Quaratia.Constants.PName.CORNER_RADIUS,
        Quaratia.Constants.PName.FILL,
        Quaratia.Constants.PName.PADDING_LEFT,
        Quaratia.Constants.PName.PADDING_TOP,
        Quaratia.Constants.PName.PADDING_RIGHT,
        Quaratia.Constants.PName.PADDING_BOTTOM,
        Quaratia.Constants.PName.WRAP,
        Quaratia.Constants.PName.VERTICAL,
        Quaratia.Constants.PName.HORIZONTAL_SPACING,
        Quaratia.Constants.PName.VERTICAL_SPACING,
        Quaratia.Constants.PName.ITEM_BACK_COLOR,
        Quaratia.Constants.PName.ITEM_HAS_ALT_COLOR,
        Quaratia.Constants.PName.ITEM_ALT_COLOR,
        Quaratia.Constants.PName.ITEMS_PER_PAGE,
        Quaratia.Constants.PName.START_PAGE,
        Quaratia.Constants.PName.LOAD_LOCAL_DEFAULT
      };
      // Filled before DefaultInstance is built on the next statement, so both static tables
      // already exist when that instance is constructed.
      DefaultValues = new Dictionary<Quaratia.Constants.PName, object>()
      {
        {
          Quaratia.Constants.PName.BORDER_FILL,
          (object) vAUD.LAU7.HAOf
        },
        {
          Quaratia.Constants.PName.BORDER_WIDTH,
          (object) 0.0
        },
        {
          Quaratia.Constants.PName.FILL,
          (object) vAUD.LAU7.bAOv
        },
        {
          Quaratia.Constants.PName.PADDING_LEFT,
          (object) 0.0
        },
        {
          Quaratia.Constants.PName.PADDING_TOP,
          (object) 0.0
        },
        {
          Quaratia.Constants.PName.PADDING_RIGHT,
          (object) 0.0
        },
        {
          Quaratia.Constants.PName.PADDING_BOTTOM,
          (object) 0.0
        }
      };
      // Shared built-in instance with no container. DefaultStyle returns it from every instance.
      DefaultInstance = new RepeaterStyle((cOam.GOad) null, lLQ0.ELQe.ULf1(419192), true);
    }

    /// <summary>
    /// Example: FILL has an entry here, so vAUD.LAU7.bAOv is returned without calling the base.
    /// LINE_PATTERN has no entry, so the result comes from base.BFr8.
    /// </summary>
    protected override object BFr8(PName property)
    {
      if (DefaultValues.ContainsKey(property))
        return DefaultValues[property];
      return base.BFr8(property);
    }

    /// <summary>
    /// Does nothing when JO8c is false. Otherwise, for each of the nineteen names in
    /// StyleProperties, it builds a property through lA1f.Create from the name, the default BFr8
    /// gives for it, and a fixed text followed by this style's Name. Each built property is passed
    /// to OO4b in list order.
    /// </summary>
    public override void FL0X()
    {
      if (!this.JO8c)
        return;
      foreach (PName property in StyleProperties)
        this.OO4b(tA1v.lA1f.Create(property, this.BFr8(property), lLQ0.ELQe.ULf1(418722) + this.Name));
    }

    /// <summary>
    /// Every instance reports the same static instance, including DefaultInstance itself.
    /// </summary>
    public override CO4U.gO41 DefaultStyle => (CO4U.gO41) RepeaterStyle.DefaultInstance;

    /// <summary>
    /// Passes all three arguments straight to the base constructor before MTTr runs. isBuiltIn is
    /// false unless the caller says otherwise.
    /// </summary>
    public RepeaterStyle(cOam.GOad container, string name, bool isBuiltIn = false)
      : base(container, name, isBuiltIn)
    {
      dLvA.DLvO.MTTr();
    }

    /// <summary>
    /// Builds the style with a null name, then sets Id only after the base constructor has
    /// finished, so the given id replaces whatever Id held at that point.
    /// </summary>
    public RepeaterStyle(cOam.GOad container, Guid id)
      : base(container, (string) null)
    {
      dLvA.DLvO.MTTr();
      this.Id = id;
    }

    public override string TypeName => lLQ0.ELQe.ULf1(307270);

    /// <summary>
    /// Each Get...Property accessor looks the name up in the base indexer and casts the result to
    /// DataProperty of the listed type. If the object the indexer returns is of another type, the
    /// cast throws InvalidCastException, so the type written here must match that object.
    /// </summary>
    public Quaratia.DataModel.Properties.DataProperty<qAlB> GetBorderFillProperty() => (Quaratia.DataModel.Properties.DataProperty<qAlB>) this[Quaratia.Constants.PName.BORDER_FILL];

    public Quaratia.DataModel.Properties.DataProperty<double> GetBorderWidthProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.BORDER_WIDTH];

    public Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.LineStyle> GetLinePatternProperty() => (Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.LineStyle>) this[Quaratia.Constants.PName.LINE_PATTERN];

    public Quaratia.DataModel.Properties.DataProperty<double> GetCornerRadiusProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.CORNER_RADIUS];

    public Quaratia.DataModel.Properties.DataProperty<qAlB> GetFillProperty() => (Quaratia.DataModel.Properties.DataProperty<qAlB>) this[Quaratia.Constants.PName.FILL];

    public Quaratia.DataModel.Properties.DataProperty<double> GetPaddingLeftProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.PADDING_LEFT];

    public Quaratia.DataModel.Properties.DataProperty<double> GetPaddingTopProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.PADDING_TOP];

    public Quaratia.DataModel.Properties.DataProperty<double> GetPaddingRightProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.PADDING_RIGHT];

    public Quaratia.DataModel.Properties.DataProperty<double> GetPaddingBottomProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.PADDING_BOTTOM];

    /// <summary>
    /// Wrap is typed as int, not bool, unlike VERTICAL just below.
    /// </summary>
    public Quaratia.DataModel.Properties.DataProperty<int> GetWrapProperty() => (Quaratia.DataModel.Properties.DataProperty<int>) this[Quaratia.Constants.PName.WRAP];

    public Quaratia.DataModel.Properties.DataProperty<bool> GetVerticalProperty() => (Quaratia.DataModel.Properties.DataProperty<bool>) this[Quaratia.Constants.PName.VERTICAL];

    public Quaratia.DataModel.Properties.DataProperty<double> GetHorizontalSpacingProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.HORIZONTAL_SPACING];

    public Quaratia.DataModel.Properties.DataProperty<double> GetVerticalSpacingProperty() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.VERTICAL_SPACING];

    public Quaratia.DataModel.Properties.DataProperty<qAlB> GetItemBackColorProperty() => (Quaratia.DataModel.Properties.DataProperty<qAlB>) this[Quaratia.Constants.PName.ITEM_BACK_COLOR];

    public Quaratia.DataModel.Properties.DataProperty<bool> GetItemHasAltColorProperty() => (Quaratia.DataModel.Properties.DataProperty<bool>) this[Quaratia.Constants.PName.ITEM_HAS_ALT_COLOR];

    public Quaratia.DataModel.Properties.DataProperty<qAlB> GetItemAltColorProperty() => (Quaratia.DataModel.Properties.DataProperty<qAlB>) this[Quaratia.Constants.PName.ITEM_ALT_COLOR];

    public Quaratia.DataModel.Properties.DataProperty<int> GetItemsPerPageProperty() => (Quaratia.DataModel.Properties.DataProperty<int>) this[Quaratia.Constants.PName.ITEMS_PER_PAGE];

    public Quaratia.DataModel.Properties.DataProperty<int> GetStartPageProperty() => (Quaratia.DataModel.Properties.DataProperty<int>) this[Quaratia.Constants.PName.START_PAGE];

    public Quaratia.DataModel.Properties.DataProperty<bool> GetLoadLocalDefaultProperty() => (Quaratia.DataModel.Properties.DataProperty<bool>) this[Quaratia.Constants.PName.LOAD_LOCAL_DEFAULT];

    /// <summary>
    /// These getters and setters do a fresh indexer lookup on every call; none of them keeps the
    /// wrapper.
    /// </summary>
    public qAlB GetBorderFill() => this.GetBorderFillProperty().Value;

    public void SetBorderFill(qAlB value)
    {
      this.GetBorderFillProperty().Value = value;
    }

    /// <summary>
    /// Exposed as a property, while border fill uses a Get/Set method pair. Both forms reach the
    /// same wrapper.
    /// </summary>
    public double BorderWidth
    {
      get => this.GetBorderWidthProperty().Value;
      set => this.GetBorderWidthProperty().Value = value;
    }

    public Quaratia.Platform.LineStyle GetLinePattern() => this.GetLinePatternProperty().Value;

    public void SetLinePattern(Quaratia.Platform.LineStyle value)
    {
      this.GetLinePatternProperty().Value = value;
    }

    public double CornerRadius
    {
      get => this.GetCornerRadiusProperty().Value;
      set => this.GetCornerRadiusProperty().Value = value;
    }

    public qAlB GetFill() => this.GetFillProperty().Value;

    public void SetFill(qAlB value)
    {
      this.GetFillProperty().Value = value;
    }

    public double PaddingLeft
    {
      get => this.GetPaddingLeftProperty().Value;
      set => this.GetPaddingLeftProperty().Value = value;
    }

    public double PaddingTop
    {
      get => this.GetPaddingTopProperty().Value;
      set => this.GetPaddingTopProperty().Value = value;
    }

    public double PaddingRight
    {
      get => this.GetPaddingRightProperty().Value;
      set => this.GetPaddingRightProperty().Value = value;
    }

    public double PaddingBottom
    {
      get => this.GetPaddingBottomProperty().Value;
      set => this.GetPaddingBottomProperty().Value = value;
    }

    public int Wrap
    {
      get => this.GetWrapProperty().Value;
      set => this.GetWrapProperty().Value = value;
    }

    public bool Vertical
    {
      get => this.GetVerticalProperty().Value;
      set => this.GetVerticalProperty().Value = value;
    }

    public double GetHorizontalSpacing() => this.GetHorizontalSpacingProperty().Value;

    public void SetHorizontalSpacing(double value)
    {
      this.GetHorizontalSpacingProperty().Value = value;
    }

    public double GetVerticalSpacing() => this.GetVerticalSpacingProperty().Value;

    public void SetVerticalSpacing(double value)
    {
      this.GetVerticalSpacingProperty().Value = value;
    }

    public qAlB GetItemBackColor() => this.GetItemBackColorProperty().Value;

    /// <summary>
    /// Writes through ForceValue rather than the Value setter, as do the two alternate-color
    /// setters below. Every other setter in this class assigns Value.
    /// </summary>
    public void SetItemBackColor(qAlB value)
    {
      this.GetItemBackColorProperty().ForceValue(value);
    }

    public bool GetItemHasAltColor() => this.GetItemHasAltColorProperty().Value;

    public void SetItemHasAltColor(bool value)
    {
      this.GetItemHasAltColorProperty().ForceValue(value);
    }

    public qAlB GetItemAltColor() => this.GetItemAltColorProperty().Value;

    public void SetItemAltColor(qAlB value)
    {
      this.GetItemAltColorProperty().ForceValue(value);
    }

    public int GetItemsPerPage() => this.GetItemsPerPageProperty().Value;

    public void SetItemsPerPage(int value)
    {
      this.GetItemsPerPageProperty().Value = value;
    }

    public int StartPage
    {
      get => this.GetStartPageProperty().Value;
      set => this.GetStartPageProperty().Value = value;
    }

    public bool GetLoadLocalDefault() => this.GetLoadLocalDefaultProperty().Value;

    public void SetLoadLocalDefault(bool value)
    {
      this.GetLoadLocalDefaultProperty().Value = value;
    }
  }
}
