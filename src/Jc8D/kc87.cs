namespace Jc8D
{
    public abstract class kc87 : fD0.rDe
    {
    }
}
