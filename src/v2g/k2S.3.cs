namespace v2g
{
    /// <summary>
    /// The attributed text of the edited control, kept apart from k2S.cs while its type
    /// (P5x.t5b) is not in the build.
    /// </summary>
    public partial interface k2S
    {
        P5x.t5b AttributedString { get; set; }
    }
}
