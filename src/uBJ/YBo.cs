namespace uBJ
{
    public class YBo
    {
    }
}
