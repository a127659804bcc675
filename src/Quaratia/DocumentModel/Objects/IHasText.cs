namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Objects that hold text: callers read it plain (Text) or with its formatting
    /// (AttributedString, build C's Y2a.I2u as YJv.oJ2 declares it).
    /// </summary>
    public interface IHasText
    {
        string Text { get; }
        Y2a.I2u AttributedString { get; }
    }
}
