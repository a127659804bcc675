namespace PFE
{
    public class SFh
    {
    }
}
