namespace fO0g
{
    public static class YO0r
    {
    }
}
