namespace OUrW
{
    public abstract class oUr0
    {
    }
}
