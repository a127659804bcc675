namespace NJe
{
    public class DJK
    {
    }
}
