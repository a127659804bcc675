namespace fyTZ
{
    /// <summary>
    /// Base of the spec's value types (Spec.Values.TextValue derives from it). Its subclasses
    /// hold their own values; nothing is read through the base.
    /// </summary>
    public class GyTX
    {
    }
}
