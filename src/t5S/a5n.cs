namespace t5S
{
    public class a5n
    {
    }
}
