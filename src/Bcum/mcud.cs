namespace Bcum
{
    public static class mcud
    {
    }
}
