namespace PIyp
{
    public static class KIy2
    {
    }
}
