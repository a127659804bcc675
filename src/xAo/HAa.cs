namespace xAo
{
    public class HAa<T>
    {
    }
}
