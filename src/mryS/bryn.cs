namespace mryS
{
    public class bryn
    {
    }
}
