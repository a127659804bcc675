namespace G2e
{
    public static class a2K
    {
    }
}
