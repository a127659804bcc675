namespace IKm
{
    public class vKw
    {
    }
}
