namespace LrTF
{
    public static class GrT1
    {
    }
}
