#pragma warning disable 1591

namespace XIe
{
    public class CIr
    {
    }
}
