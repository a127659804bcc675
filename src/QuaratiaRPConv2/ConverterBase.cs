/*
 * Declares ConverterBase, an empty subclass of CreatorBase adding no members.
 */
namespace QuaratiaRPConv2
{
    public class ConverterBase : CreatorBase
    {
    }
}
