namespace qca
{
    public class fcu
    {
    }
}
