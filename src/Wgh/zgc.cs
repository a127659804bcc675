namespace Wgh
{
    public static class zgc
    {
    }
}
