namespace QvK
{
    /// <summary>
    /// The item picked in a vf7.ufQ pop-up list (build B's K7Q.X7m).
    /// </summary>
    public class zvS : System.EventArgs
    {
        public readonly string Text;

        public zvS(string text)
        {
            Text = text;
        }
    }
}
