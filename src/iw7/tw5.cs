namespace iw7
{
    public abstract class tw5
    {
    }
}
