namespace gYu
{
    public class LYq
    {
    }
}
