namespace kxTi
{
    public class KxTy
    {
    }
}
