namespace lxqe
{
    public abstract class mxqK
    {
    }
}
