namespace eh0
{
    public class dht
    {
    }
}
