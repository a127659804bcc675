namespace vzf
{
    public class wzO
    {
    }
}
