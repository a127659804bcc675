namespace exQj
{
    public static class dxQC
    {
    }
}
