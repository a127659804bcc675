namespace x0g
{
    public class Y0U
    {
    }
}
