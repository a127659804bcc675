namespace jIK
{
    public class zIN
    {
    }
}
