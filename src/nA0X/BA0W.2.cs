namespace nA0X {
    /// <summary>
    /// The rest of BA0W (see BA0W.cs): the member that needs oA6g.aA6r, a type the tree does not
    /// declare yet.
    /// </summary>
    public partial class BA0W {
        internal System.Collections.Generic.List<oA6g.aA6r> attachments;
    }
}
