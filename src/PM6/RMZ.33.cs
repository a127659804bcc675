namespace PM6
{
  public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
  {
    /// <summary>
    /// Like the accessors in RMZ.9.cs, each returns the first mode of oyw2 of the wanted type
    /// (the guide layer, the command extension and the panel extension attached by iHx.QHs).
    /// </summary>
    internal pM1.mM5 kMpJ()
    {
      return Wgh.zgc.First<pM1.mM5>(Wgh.zgc.ATu5<pM1.mM5>(oyw2));
    }

    internal UKd.SKx AMpW()
    {
      return Wgh.zgc.First<UKd.SKx>(Wgh.zgc.ATu5<UKd.SKx>(oyw2));
    }

    internal Quaratia.CrossPlatform.WindowlessControls.States.DynamicPanelToolbar LMpq()
    {
      return Wgh.zgc.First<Quaratia.CrossPlatform.WindowlessControls.States.DynamicPanelToolbar>(Wgh.zgc.ATu5<Quaratia.CrossPlatform.WindowlessControls.States.DynamicPanelToolbar>(oyw2));
    }
  }
}
