namespace wWE
{
    public class mWT : Qw3.kwG
    {
    }
}
