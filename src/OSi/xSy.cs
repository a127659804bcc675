namespace OSi
{
    public class xSy
    {
    }
}
