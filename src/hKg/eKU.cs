namespace hKg
{
    public static class eKU
    {
    }
}
