namespace cBB
{
    public class QBo
    {
    }
}
