namespace YtH
{
    /// <summary>
    /// Holds five values of one type together with a context.
    /// </summary>
    public class ltU
    {
        private readonly Yl3.BlG first;
        private readonly Yl3.BlG second;
        private readonly Yl3.BlG third;
        private readonly Yl3.BlG fourth;
        private readonly Yl3.BlG fifth;
        private readonly DrxM.prxs context;
    }
}
