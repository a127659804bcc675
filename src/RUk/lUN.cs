namespace RUk
{
    public class lUN
    {
    }
}
