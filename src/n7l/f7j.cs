#pragma warning disable 1591

namespace n7l
{
    public static class f7j
    {
    }
}
