/*
 * Declares an internal class XZD that adds nothing to its base SLK.
 */
namespace HZW
{
    using nLe;

    internal class XZD : SLK
    {
    }
}
