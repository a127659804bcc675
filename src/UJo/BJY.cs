namespace UJo
{
    public class BJY
    {
    }
}
