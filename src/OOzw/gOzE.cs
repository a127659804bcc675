/*
 * Defines a style type whose property values fall back first to its static defaults table and then
 * to the base class. Its base style is linked by a Guid in BASE_STYLE and looked up in StyleSheet.
 * The static constructor builds three things: nOzl, the names FL0X re-adds when JO8c is set; the
 * defaults table; and the shared HOzk instance that DefaultStyle and ImageAlignment fall back on.
 * lFr2 records the resolved base style's name, and KFgr later uses that name to re-point
 * BASE_STYLE within StyleSheet.
 */
namespace OOzw
{
  public class gOzE : CO4U.gO41
  {
    public static readonly zVPW.PVPe<Quaratia.Constants.PName> nOzl;
    private static readonly System.Collections.Generic.Dictionary<Quaratia.Constants.PName, object> defaultValues;
    private string baseStyleName;

    public static readonly gOzE HOzk;

    /// <summary>
    /// Entries in defaultValues take priority over the base lookup, so FONT_NAME and BORDER_WIDTH
    /// (0.0) come from this table and every other name goes to base.BFr8.
    /// </summary>
    protected override object BFr8(Quaratia.Constants.PName a)
    {
      if (gOzE.defaultValues.ContainsKey(a))
        return gOzE.defaultValues[a];
      return base.BFr8(a);
    }

    public override CO4U.gO41 DefaultStyle => (CO4U.gO41) gOzE.HOzk;

    public gOzE(cOam.GOad parent, string name, bool ignoreDefaultStyle = false)
      : base(parent, name, ignoreDefaultStyle)
    {
      dLvA.DLvO.MTTr();
    }

    public gOzE(cOam.GOad parent, System.Guid id)
      : base(parent, (string) null)
    {
      dLvA.DLvO.MTTr();
      this.Id = id;
    }

    public static gOzE Create(
      System.Collections.Generic.IEnumerable<tA1v.lA1f> props,
      object name,
      cOam.GOad owner = null)
    {
      // The explicit cast means a non-null name that is not a string throws InvalidCastException
      // before any properties are applied.
      gOzE pageStyle = new gOzE(owner, (string) name);
      pageStyle.hO4m(props, false, true);
      return pageStyle;
    }

    public override string TypeName => lLQ0.ELQe.ULf1(309124);

    public override void FL0X()
    {
      // The AND clears one flag in Capabilities, and it runs before the JO8c check so it applies
      // even when the method returns early.
      this.Capabilities = this.Capabilities & (Quaratia.Platform.Controls.Capabilities) (-1048577L);
      if (!this.JO8c)
        return;
      // Each name in nOzl is added again through OO4b with the value BFr8 gives for it, tagged
      // with a fixed prefix joined to Name.
      foreach (Quaratia.Constants.PName key in gOzE.nOzl)
        this.OO4b(tA1v.lA1f.Create(key, this.BFr8(key), (object) (lLQ0.ELQe.ULf1(418722) + this.Name)));
    }

    public override void lFr2()
    {
      CO4U.gO41 baseStyle = this.BaseStyle;
      // When BaseStyle resolves to null the earlier name is kept, so KFgr can still match a base
      // style whose Guid no longer resolves.
      this.baseStyleName = baseStyle == null ? this.baseStyleName : baseStyle.Name;
    }

    public Quaratia.DataModel.Properties.DataProperty<System.Guid> UOzm() => (Quaratia.DataModel.Properties.DataProperty<System.Guid>) this[Quaratia.Constants.PName.BASE_STYLE];

    public UO7f.QO7Q StyleSheet => this.rFrX().PageStyleSheet;

    public override CO4U.gO41 BaseStyle
    {
      get
      {
        Quaratia.DataModel.Properties.DataProperty<System.Guid> baseStyleId = this.UOzm();
        // kAOB in BASE_STYLE means no base style; a Guid that passes this check can still resolve
        // to null in GAO5.
        if (!XA19.eA1s.eA1T(baseStyleId) || baseStyleId.Value == vAUD.LAU7.kAOB)
          return (CO4U.gO41) null;
        return this.StyleSheet.GAO5(baseStyleId.Value, true);
      }
    }

    public Quaratia.DataModel.Properties.DataProperty<double> yOzW() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.SKETCH_FACTOR];

    public Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.Drawing.ColorStyle> COzv() => (Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.Drawing.ColorStyle>) this[Quaratia.Constants.PName.COLOR_STYLE];

    public Quaratia.DataModel.Properties.DataProperty<string> bOze() => (Quaratia.DataModel.Properties.DataProperty<string>) this[Quaratia.Constants.PName.FONT_NAME];

    public Quaratia.DataModel.Properties.DataProperty<double> OOzQ() => (Quaratia.DataModel.Properties.DataProperty<double>) this[Quaratia.Constants.PName.BORDER_WIDTH];

    public Quaratia.DataModel.Properties.DataProperty<global::Alignment.AlignmentPair> ImageAlignmentProperty() => (Quaratia.DataModel.Properties.DataProperty<global::Alignment.AlignmentPair>) this[Quaratia.Constants.PName.IMAGE_ALIGNMENT];

    public global::Alignment.AlignmentPair ImageAlignment
    {
      get
      {
        // If this style's own property fails eA1T, HOzk's value is used; for HOzk itself that
        // would re-enter this getter, so HOzk's property has to pass eA1T.
        if (!XA19.eA1s.eA1T(this.ImageAlignmentProperty()))
          return gOzE.HOzk.ImageAlignment;
        return this.ImageAlignmentProperty().Value;
      }
      set
      {
        this.dO4j(Quaratia.Constants.PName.IMAGE_ALIGNMENT, (object) value, false);
      }
    }

    public static bool eOzt(object first, object second)
    {
      // Two nulls count as equal and one null as unequal; otherwise both are cast to gO41, so
      // non-style arguments throw, and only matching Ids reach DL7z.
      if (first == null && second == null)
        return true;
      if (first == null || second == null)
        return false;
      if (((CO4U.gO41) first).Id != ((CO4U.gO41) second).Id)
        return false;
      return ((CO4U.gO41) first).DL7z((vVa2.qVaJ) second);
    }

    public override void KFgr(dArd.nArt artInfo)
    {
      Quaratia.DataModel.Properties.DataProperty<System.Guid> baseStyleId = (Quaratia.DataModel.Properties.DataProperty<System.Guid>) this[Quaratia.Constants.PName.BASE_STYLE];
      // A style without a BASE_STYLE property is left unchanged.
      if (baseStyleId == null)
        return;
      gOzE currentBaseStyle = this.StyleSheet.GAO5(baseStyleId.Value, true);
      // A resolved base style that fails PO5B keeps its link; a missing one, or one that passes
      // PO5B, is resolved again by name.
      if (currentBaseStyle != null && !VOPp.oOP2.PO5B(currentBaseStyle))
        return;
      gOzE resolvedBaseStyle = null;
      if (EVXj.StringExtensions.IsNotNullOrEmpty(this.baseStyleName))
      {
        resolvedBaseStyle = this.StyleSheet.BAOJ(this.baseStyleName);
        if (resolvedBaseStyle == null)
          resolvedBaseStyle = currentBaseStyle;
      }
      // With no remembered name, or when both lookups give null, the link is cleared to kAOB,
      // which BaseStyle treats as no base style.
      baseStyleId.Value = resolvedBaseStyle == null ? vAUD.LAU7.kAOB : resolvedBaseStyle.Id;
    }

    /// <summary>
    /// The copy takes over Id, Name, lO8I and JO8c, so eOzt compares it by the same Id as
    /// the source.
    /// </summary>
    public PageStyles.Copies.PageStyleCopy CreateCopy()
    {
      PageStyles.Copies.PageStyleCopy copy = new PageStyles.Copies.PageStyleCopy(this.FORD(), this.bORZ());
      copy.Id = this.Id;
      copy.Name = this.Name;
      copy.lO8I = this.lO8I;
      copy.JO8c = this.JO8c;
      return copy;
    }

    /// <summary>
    /// nOzl and defaultValues are filled before HOzk is built, so that
    /// style's constructor can already see both tables.
    /// </summary>
    static gOzE()
    {
      dLvA.DLvO.MTTr();
      zVPW.PVPe<Quaratia.Constants.PName> dictionaryEntryBag1 = new zVPW.PVPe<Quaratia.Constants.PName>();
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.BASE_STYLE);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.PAGE_ALIGNMENT);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.FILL);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.IMAGE);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.IMAGE_ALIGNMENT);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.IMAGE_REPEAT);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.FAVICON);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.SKETCH_FACTOR);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.COLOR_STYLE);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.FONT_NAME);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.BORDER_WIDTH);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.BORDER_VISIBILITY);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.BORDER_FILL);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.CORNER_RADIUS);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.CORNER_VISIBILITY);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.OUTER_SHADOW);
      dictionaryEntryBag1.Add(Quaratia.Constants.PName.SIZE);
      gOzE.nOzl = dictionaryEntryBag1;
      System.Collections.Generic.Dictionary<Quaratia.Constants.PName, object> dictionary1 = new System.Collections.Generic.Dictionary<Quaratia.Constants.PName, object>();
      dictionary1.Add(Quaratia.Constants.PName.FONT_NAME, (object) lLQ0.ELQe.ULf1(212730));
      dictionary1.Add(Quaratia.Constants.PName.BORDER_WIDTH, (object) 0.0);
      gOzE.defaultValues = dictionary1;
      gOzE.HOzk = new gOzE((cOam.GOad) null, lLQ0.ELQe.ULf1(419164), true);
    }
  }
}
