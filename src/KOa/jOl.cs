namespace KOa
{
    public static class jOl
    {
    }
}
