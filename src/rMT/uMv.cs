#pragma warning disable 1591

namespace rMT
{
    public class uMv
    {
    }
}
