namespace XJs {
    /// <summary>
    /// A text searcher, as the search code knows it; no caller reaches a searcher through this type.
    /// </summary>
    public interface sJP {
    }
}
