namespace nhp
{
    /// <summary>
    /// Clears the target of one column (sets none), as the grid does before it deletes a column
    /// that has one; rollback restores the target.
    /// </summary>
    public class ihW : DhD.lhe
    {
        public ihW(UJo.BJY data, int column) : base(data, column, null)
        {
        }
    }
}
