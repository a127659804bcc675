namespace drnJ
{
    public class trno
    {
    }
}
