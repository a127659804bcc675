namespace r4n
{
    public class s4x
    {
    }
}
