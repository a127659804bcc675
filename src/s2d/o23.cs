namespace s2d
{
    public class o23
    {
    }
}
