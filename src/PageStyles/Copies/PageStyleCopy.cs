/*
 * A subclass of gOzE, built by gOzE.CreateCopy, with its own defaults table checked before gOzE's
 * and its own DefaultStyle. Its FL0X clears one more capability flag than gOzE's, then re-adds the
 * same nOzl properties under the same JO8c condition.
 */
namespace PageStyles.Copies
{
  public class PageStyleCopy : OOzw.gOzE
  {
    public static readonly zVPW.PVPe<Quaratia.Constants.PName> CopyProperties;
    private static readonly System.Collections.Generic.Dictionary<Quaratia.Constants.PName, object> copyDefaultValues;

    public static readonly PageStyleCopy DefaultCopyStyle;

    /// <summary>
    /// The lookup order is copyDefaultValues, then gOzE's defaultValues, then the base class chain.
    /// </summary>
    protected override object BFr8(Quaratia.Constants.PName a)
    {
      if (PageStyleCopy.copyDefaultValues.ContainsKey(a))
        return PageStyleCopy.copyDefaultValues[a];
      return base.BFr8(a);
    }

    public override CO4U.gO41 DefaultStyle => (CO4U.gO41) PageStyleCopy.DefaultCopyStyle;

    public PageStyleCopy(cOam.GOad parent, string name, bool ignoreDefaultStyle = false)
      : base(parent, name, ignoreDefaultStyle)
    {
      dLvA.DLvO.MTTr();
    }

    public PageStyleCopy(cOam.GOad parent, System.Guid id)
      : base(parent, id)
    {
      dLvA.DLvO.MTTr();
    }

    public override string TypeName => lLQ0.ELQe.ULf1(307312);

    public override void FL0X()
    {
      this.Capabilities = this.Capabilities & (Quaratia.Platform.Controls.Capabilities) (-1048577L);
      // This mask clears a second flag beyond the one gOzE.FL0X clears, still before the JO8c
      // check.
      this.Capabilities = this.Capabilities & (Quaratia.Platform.Controls.Capabilities) (-16777217L);
      if (!this.JO8c)
        return;
      foreach (Quaratia.Constants.PName key in OOzw.gOzE.nOzl)
        this.OO4b(tA1v.lA1f.Create(key, this.BFr8(key), (object) (lLQ0.ELQe.ULf1(418722) + this.Name)));
    }
  }
}
