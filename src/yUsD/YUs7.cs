namespace yUsD
{
    public static class YUs7
    {
    }
}
