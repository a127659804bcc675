namespace QuaratiaRPConv2
{
    /// <summary>
    /// Base of the converters (ConverterBase); they take nothing from it yet.
    /// </summary>
    public class CreatorBase
    {
    }
}
