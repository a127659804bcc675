namespace wYP
{
    public class wYl
    {
    }
}
