namespace C20
{
    public class a2t : System.EventArgs
    {
    }
}
