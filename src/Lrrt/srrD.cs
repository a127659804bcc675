namespace Lrrt
{
    public class srrD
    {
    }
}
