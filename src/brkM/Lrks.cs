namespace brkM
{
    public class Lrks
    {
    }
}
