namespace rfc
{
    public static class RfL
    {
    }
}
