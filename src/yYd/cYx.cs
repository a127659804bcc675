namespace yYd
{
    public class cYx
    {
    }
}
