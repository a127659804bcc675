namespace eX5
{
    /// <summary>Handler of the search's result-found event (FXl.YXr.WTvR).</summary>
    public delegate void VXg(object sender, SearchEvents.SearchMatchEventArgs e);
}
